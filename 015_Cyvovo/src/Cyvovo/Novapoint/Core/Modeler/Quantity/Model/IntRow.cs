/*
 * A 64-bit integer row that adds other integer rows into itself on Merge, reports itself primitive
 * and copies itself through Clone.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    class IntRow : IIntRow
    {
        private long m_value;

        public IntRow(IIntRow another)
        {
            m_value = another.Value;
        }

        public IntRow()
        {
            m_value = 0;
        }

        public virtual bool IsA(IElement.ElementType type)
        {
            return type == this.GetType();
        }

        public virtual IElement.ElementType GetType()
        {
            return IElement.ElementType.IntRow;
        }


        public virtual bool IsPrimitive()
        {
            return true;
        }

        public virtual long Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public virtual IElement Clone()
        {
            return new IntRow((IIntRow)this);
        }

        public virtual void Merge(IElement anotherRow)
        {
            // Non-IntRow elements are skipped without effect.
            if (anotherRow.GetType() != IElement.ElementType.IntRow) return;

            // Sums in place, e.g. 3 merged with 4 gives 7; in the default unchecked context a sum
            // beyond long.MaxValue wraps to a negative value.
            this.Value = this.Value + ((anotherRow as IIntRow).Value);
        }
    }
}
