// Stands in for Divelements SandGrid: the selected elements of a grid.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Divelements.SandGrid
{
    /// <summary>
    /// The selected rows of a grid level (and, when the grid selects cells, the selected cells).
    /// Every change raises the grid control's SelectionChanged event.
    /// </summary>
    public class SelectedElementCollection : Collection<GridElement>
    {
        private readonly InnerGrid m_Grid;
        private readonly List<GridCell> m_Cells = new List<GridCell>();

        internal SelectedElementCollection(InnerGrid grid)
        {
            m_Grid = grid;
        }

        /// <summary>The selected cells: those clicked when the grid selects cells, else every cell of the selected rows.</summary>
        public GridCell[] GetCells()
        {
            var rows = this.OfType<GridRow>().ToList();
            var host = m_Grid.Host;
            if (host != null && (host.SelectionGranularity == SelectionGranularity.Cell || host.SelectionGranularity == SelectionGranularity.Cells))
                return m_Cells.Where(c => c.ParentRow != null && rows.Contains(c.ParentRow)).ToArray();
            return rows.SelectMany(r => r.Cells).ToArray();
        }

        /// <summary>Puts the selection to exactly the given elements, raising one change.</summary>
        internal void Set(IEnumerable<GridElement> elements, GridCell cell, bool add)
        {
            if (!add)
            {
                Items.Clear();
                m_Cells.Clear();
            }
            foreach (var element in elements)
            {
                if (!Items.Contains(element))
                    Items.Add(element);
            }
            if (cell != null && !m_Cells.Contains(cell))
                m_Cells.Add(cell);
            m_Grid.Host?.RaiseSelectionChanged(m_Grid);
        }

        protected override void InsertItem(int index, GridElement item)
        {
            if (Items.Contains(item))
                return;
            base.InsertItem(index, item);
            m_Grid.Host?.RaiseSelectionChanged(m_Grid);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            m_Grid.Host?.RaiseSelectionChanged(m_Grid);
        }

        protected override void SetItem(int index, GridElement item)
        {
            base.SetItem(index, item);
            m_Grid.Host?.RaiseSelectionChanged(m_Grid);
        }

        protected override void ClearItems()
        {
            var had = Count > 0;
            base.ClearItems();
            m_Cells.Clear();
            if (had)
                m_Grid.Host?.RaiseSelectionChanged(m_Grid);
        }

        internal void Forget(GridElement element)
        {
            if (Items.Remove(element))
                m_Grid.Host?.RaiseSelectionChanged(m_Grid);
        }
    }
}
