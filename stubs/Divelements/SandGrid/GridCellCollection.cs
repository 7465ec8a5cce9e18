// Stands in for Divelements SandGrid: the cells of a row.
using System.Collections.ObjectModel;

namespace Divelements.SandGrid
{
    /// <summary>
    /// The cells of a row, in column order; each added cell learns its row.
    /// </summary>
    public class GridCellCollection : Collection<GridCell>
    {
        private readonly GridRow m_Row;

        internal GridCellCollection(GridRow row)
        {
            m_Row = row;
        }

        /// <summary>Adds the cells in order.</summary>
        public void AddRange(GridCell[] cells)
        {
            foreach (var cell in cells)
                Add(cell);
        }

        protected override void InsertItem(int index, GridCell item)
        {
            item.ParentRow = m_Row;
            base.InsertItem(index, item);
            m_Row.RedrawNeeded();
        }

        protected override void SetItem(int index, GridCell item)
        {
            item.ParentRow = m_Row;
            base.SetItem(index, item);
            m_Row.RedrawNeeded();
        }

        protected override void RemoveItem(int index)
        {
            this[index].ParentRow = null;
            base.RemoveItem(index);
            m_Row.RedrawNeeded();
        }
    }
}
