/*
 * A named text value tagged as ElementType.StringProperty; apart from its type tag it matches the
 * formula property, with Clone built on the copy constructor.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    class StringProperty : IStringProperty
    {
        private string m_value;
        private string m_name;

        /// <summary>
        /// Copies Name and Value from any IStringProperty, so Clone returns a separate element
        /// whose later setter calls do not touch the source.
        /// </summary>
        public StringProperty(IStringProperty another)
        {
            m_name = another.Name;
            m_value = another.Value;
        }

        public StringProperty()
        {
            m_value = "";
            m_name = "" ;
        }

        public virtual bool IsA(IElement.ElementType type)
        {
            return type == this.GetType();
        }

        public virtual IElement.ElementType GetType()
        {
            return IElement.ElementType.StringProperty;
        }


        public virtual string Value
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
            return new StringProperty((IStringProperty)this);
        }

        public virtual void Merge(IElement another)
        {
        }
    }
}
