// Stands in for Divelements SandGrid: the columns of an inner grid.
using System.Collections.ObjectModel;

namespace Divelements.SandGrid
{
    /// <summary>
    /// The columns of an inner grid, in display order; each added column learns its grid.
    /// </summary>
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly InnerGrid m_Grid;

        internal GridColumnCollection(InnerGrid grid)
        {
            m_Grid = grid;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (var column in columns)
                Add(column);
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.OwnerGrid = m_Grid;
            base.InsertItem(index, item);
            m_Grid.Changed();
        }

        protected override void SetItem(int index, GridColumn item)
        {
            item.OwnerGrid = m_Grid;
            base.SetItem(index, item);
            m_Grid.Changed();
        }

        protected override void RemoveItem(int index)
        {
            if (m_Grid.SortColumn == this[index])
                m_Grid.SortColumn = null;
            this[index].OwnerGrid = null;
            base.RemoveItem(index);
            m_Grid.Changed();
        }

        protected override void ClearItems()
        {
            foreach (var column in this)
                column.OwnerGrid = null;
            m_Grid.SortColumn = null;
            base.ClearItems();
            m_Grid.Changed();
        }
    }
}
