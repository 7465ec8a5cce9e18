// Stands in for Divelements SandGrid: a group of rows that share a value in the grouping column.
using System.Collections.Generic;

namespace Divelements.SandGrid
{
    /// <summary>
    /// The rows of an inner grid that share one value of its group column, under a heading that
    /// can be collapsed.
    /// </summary>
    public class GridGroup : FocusableGridElement
    {
        private bool m_Expanded = true;

        internal GridGroup(InnerGrid grid, object value, string text)
        {
            OwnerGrid = grid;
            Value = value;
            Text = text;
        }

        /// <summary>The value the rows share.</summary>
        public object Value { get; }

        /// <summary>The heading text.</summary>
        public string Text { get; }

        /// <summary>The rows of the group, in display order.</summary>
        public List<GridRow> Rows { get; } = new List<GridRow>();

        internal void SetExpandedQuietly(bool expanded)
        {
            m_Expanded = expanded;
        }

        /// <summary>True when the rows of the group are shown.</summary>
        public bool Expanded
        {
            get { return m_Expanded; }
            set
            {
                if (m_Expanded == value)
                    return;
                m_Expanded = value;
                OwnerGrid.RememberGroupState(this);
                Host?.RowsChanged();
            }
        }
    }
}
