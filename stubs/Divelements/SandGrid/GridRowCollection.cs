// Stands in for Divelements SandGrid: the rows of an inner grid or the nested rows of a row.
using System.Collections.ObjectModel;

namespace Divelements.SandGrid
{
    /// <summary>
    /// A list of rows. The rows of an inner grid belong to that grid; the nested rows of a row
    /// belong to the row's grid, one level down.
    /// </summary>
    public class GridRowCollection : Collection<GridRow>
    {
        private readonly InnerGrid m_Grid;
        private readonly GridRow m_ParentRow;

        internal GridRowCollection(InnerGrid grid, GridRow parentRow)
        {
            m_Grid = grid;
            m_ParentRow = parentRow;
        }

        private InnerGrid Grid
        {
            get { return m_Grid ?? m_ParentRow.OwnerGrid; }
        }

        public void AddRange(GridRow[] rows)
        {
            foreach (var row in rows)
                Add(row);
        }

        protected override void InsertItem(int index, GridRow item)
        {
            item.ParentRow = m_ParentRow;
            item.OwnerGrid = Grid;
            base.InsertItem(index, item);
            Grid?.Changed();
        }

        protected override void SetItem(int index, GridRow item)
        {
            item.ParentRow = m_ParentRow;
            item.OwnerGrid = Grid;
            base.SetItem(index, item);
            Grid?.Changed();
        }

        protected override void RemoveItem(int index)
        {
            var row = this[index];
            var grid = Grid;
            grid?.Host?.ForgetElement(row);
            row.ParentRow = null;
            row.OwnerGrid = null;
            base.RemoveItem(index);
            grid?.Changed();
        }

        protected override void ClearItems()
        {
            var grid = Grid;
            foreach (var row in this)
            {
                grid?.Host?.ForgetElement(row);
                row.ParentRow = null;
                row.OwnerGrid = null;
            }
            base.ClearItems();
            grid?.Changed();
        }

        /// <summary>Puts the rows in the given order without raising changes for each.</summary>
        internal void Reorder(System.Collections.Generic.List<GridRow> ordered)
        {
            Items.Clear();
            foreach (var row in ordered)
                Items.Add(row);
        }
    }
}
