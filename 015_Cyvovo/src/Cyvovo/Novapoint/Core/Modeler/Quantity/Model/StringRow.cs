/*
 * A text row tagged as ElementType.StringRow that appends other string rows onto itself on Merge
 * and, unlike the formula row, reports itself primitive.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Model
{
    class StringRow : IStringRow
    {
        private string m_value;

        public StringRow(IStringRow another)
        {
            m_value = another.Value;
        }

        public StringRow()
        {
            m_value = "";
        }

        public virtual bool IsA(IElement.ElementType type)
        {
            return type == this.GetType();
        }

        public virtual IElement.ElementType GetType()
        {
            return IElement.ElementType.StringRow;
        }


        public virtual bool IsPrimitive()
        {
            return true;
        }

        public virtual string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public virtual IElement Clone()
        {
            return new StringRow((IStringRow)this);
        }

        public virtual void Merge(IElement anotherRow)
        {
            // Only StringRow elements are appended; anything else returns early.
            if (anotherRow.GetType() != IElement.ElementType.StringRow) return;
            // Merging 'ab' with 'cd' leaves 'abcd'; repeated merges keep appending in call order.
            this.Value = this.Value + ((anotherRow as IStringRow).Value);
        }
    }

}
