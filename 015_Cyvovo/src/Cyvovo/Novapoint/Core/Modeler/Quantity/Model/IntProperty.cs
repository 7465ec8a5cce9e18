/*
 * A named 64-bit integer value tagged as ElementType.IntProperty, built like the other property
 * elements: a copy constructor feeds Clone, and IsA compares against its own element type.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    class IntProperty : IIntProperty
    {
        private string m_name;
        /// <summary>
        /// Stored as long, so the full 64-bit range set through Value is kept by copies.
        /// </summary>
        private long m_value;

        public IntProperty(IIntProperty another)
        {
            m_name = another.Name;
            m_value = another.Value;
        }

        public IntProperty()
        {
            m_name = "";
            m_value = 0;
        }

        public virtual bool IsA(IElement.ElementType type)
        {
            return type == this.GetType();
        }

        public virtual IElement.ElementType GetType()
        {
            return IElement.ElementType.IntProperty;
        }


        public virtual long Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public virtual IElement Clone()
        {
            return new IntProperty((IIntProperty)this);
        }

        public virtual void Merge(IElement another)
        {
        }
    }
}
