/*
 * A text row tagged as ElementType.FormulaRow whose Merge appends another formula row's text;
 * unlike the double, int and string rows, it reports itself as not primitive.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    class FormulaRow : IFormulaRow
    {
        private string m_value;
        public FormulaRow(IFormulaRow another)
        {
            m_value = another.Value;
        }

        public FormulaRow()
        {
            m_value = "";

        }

        public virtual bool IsA(IElement.ElementType type)
        {
            return type == this.GetType();
        }

        public virtual IElement.ElementType GetType()
        {
            return IElement.ElementType.FormulaRow;
        }


        public virtual bool IsPrimitive()
        {
            return false;
        }

        public virtual string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public virtual IElement Clone()
        {
            return new FormulaRow((IFormulaRow)this);
        }

        public virtual void Merge(IElement anotherRow)
        {
            // Only FormulaRow elements are appended; others leave this row unchanged.
            if (anotherRow.GetType() != IElement.ElementType.FormulaRow) return;
            // String concatenation: 'a+' merged with 'b' gives 'a+b', and a null on either side
            // counts as empty.
            this.Value = this.Value + ((anotherRow as IFormulaRow).Value);
        }
    }
}
