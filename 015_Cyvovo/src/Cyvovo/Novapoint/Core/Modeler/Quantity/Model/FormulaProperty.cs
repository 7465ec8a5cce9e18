/*
 * A named text value tagged as ElementType.FormulaProperty, shaped like the other property
 * elements, with a copy constructor that Clone uses and an IsA test against its own element type.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    class FormulaProperty : IFormulaProperty
    {
        private string m_value;
        private string m_name;

        /// <summary>
        /// Clone passes this instance here, so the copy gets the same Name and Value string
        /// references.
        /// </summary>
        public FormulaProperty(IFormulaProperty another)
        {
            m_name = another.Name;
            m_value = another.Value;
        }

        public FormulaProperty()
        {
            m_value = "";
            m_name = "";
        }

        public virtual bool IsA(IElement.ElementType type)
        {
            return type == this.GetType();
        }

        public virtual IElement.ElementType GetType()
        {
            return IElement.ElementType.FormulaProperty;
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
            return new FormulaProperty((IFormulaProperty)this);
        }

        public virtual void Merge(IElement another)
        {
        }
    }
}
