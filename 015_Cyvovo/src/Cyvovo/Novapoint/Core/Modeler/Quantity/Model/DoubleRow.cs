/*
 * A double value row that sums other double rows into itself when merged; it reports its element
 * type, marks itself primitive and copies itself through Clone.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    class DoubleRow : IDoubleRow
    {
        private double m_value;

        public DoubleRow(IDoubleRow another)
        {
            m_value = another.Value;
        }

        public DoubleRow()
        {
            m_value = 0.0;
        }

        public virtual bool IsA(IElement.ElementType type)
        {
            return type == this.GetType();
        }

        public virtual IElement.ElementType GetType()
        {
            return IElement.ElementType.DoubleRow;
        }


        public virtual bool IsPrimitive()
        {
            return true;
        }

        public virtual double Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public virtual IElement Clone()
        {
            return new DoubleRow((IDoubleRow)this);
        }

        public virtual void Merge(IElement anotherRow)
        {
            // Rows of any other element type are ignored, and a null argument throws here before
            // any change is made.
            if (anotherRow.GetType() != IElement.ElementType.DoubleRow) return;
            // Accumulates in place: a row holding 2.5 merged with one holding 1.5 ends at 4.0.
            this.Value = this.Value + ((anotherRow as IDoubleRow).Value);
        }
    }
}
