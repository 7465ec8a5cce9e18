/*
 * A named double value that acts as a model element: it reports its element type, copies itself
 * through Clone and accepts Merge calls.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    class DoubleProperty : IDoubleProperty
    {
        private double m_value;
        private string m_name;

        /// <summary>
        /// Copy constructor that Clone relies on; it reads Name and Value from any IDoubleProperty
        /// implementation.
        /// </summary>
        public DoubleProperty(IDoubleProperty another)
        {
            m_name = another.Name;
            m_value = another.Value;
        }

        public DoubleProperty()
        {
            m_value = 0.0;
            m_name = "";
        }

        /// <summary>
        /// this.GetType() binds to the ElementType member below, which hides System.Object.GetType,
        /// so only ElementType.DoubleProperty matches unless a subclass overrides it.
        /// </summary>
        public virtual bool IsA(IElement.ElementType type)
        {            
            return type == this.GetType();
        }

        public virtual IElement.ElementType GetType()
        {
            return IElement.ElementType.DoubleProperty;
        }
        
        public virtual double Value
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
            return new DoubleProperty((IDoubleProperty)this);
        }

        public virtual void Merge(IElement another)
        {            
        }
    }
}
