// Stands in for Divelements SandGrid: one level of a grid (the primary grid or a nested one).
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Divelements.SandGrid
{
    /// <summary>
    /// One level of a grid: its columns and rows, how they are sorted and grouped, and what is
    /// shown around them. The grid control holds the primary one; each nested grid row holds one.
    /// </summary>
    public class InnerGrid
    {
        private readonly SandGridBase m_Control;
        private readonly Dictionary<object, bool> m_GroupStates = new Dictionary<object, bool>();
        private GridColumn m_SortColumn;
        private GridColumn m_GroupColumn;
        private GridColumn m_PrimaryColumn;
        private List<GridGroup> m_Groups = new List<GridGroup>();

        internal InnerGrid(SandGridBase control)
        {
            m_Control = control;
            Rows = new GridRowCollection(this, null);
            Columns = new GridColumnCollection(this);
            SelectedElements = new SelectedElementCollection(this);
        }

        internal InnerGrid(NestedGridRow parent)
            : this((SandGridBase)null)
        {
            ParentElement = parent;
            ShowRootLines = false;
        }

        public GridRowCollection Rows { get; }

        public GridColumnCollection Columns { get; }

        /// <summary>The nested grid row that shows this grid, or null for the primary grid.</summary>
        public NestedGridRow ParentElement { get; }

        public bool IsNested
        {
            get { return ParentElement != null; }
        }

        /// <summary>The grid control this level is shown in.</summary>
        internal SandGridBase Host
        {
            get { return m_Control ?? ParentElement?.Host; }
        }

        /// <summary>The grid control this level is shown in.</summary>
        public SandGridBase SandGrid
        {
            get { return Host; }
        }

        /// <summary>The selected rows of this level.</summary>
        public SelectedElementCollection SelectedElements { get; }

        /// <summary>The area this level took at the last layout, in the control's client area.</summary>
        public System.Drawing.Rectangle Bounds { get; internal set; }

        /// <summary>True to show a check box on each row of this level.</summary>
        public bool CheckBoxes { get; set; }

        public GridLinesDisplayType GridLines { get; set; }

        /// <summary>The width of the row headers, when shown.</summary>
        public int RowHeaderSize { get; set; } = 16;

        /// <summary>How far this level is indented within its parent.</summary>
        public int IndentationSize { get; set; } = Options.GridMetrics.LevelIndent;

        /// <summary>The column that holds the tree buttons and check boxes: the first visible one unless set.</summary>
        public GridColumn PrimaryColumn
        {
            get { return m_PrimaryColumn != null && Columns.Contains(m_PrimaryColumn) ? m_PrimaryColumn : Columns.FirstOrDefault(c => c.Visible); }
            set { m_PrimaryColumn = value; Changed(); }
        }

        /// <summary>The column the rows are sorted by, or null to keep the order they were added in.</summary>
        public GridColumn SortColumn
        {
            get { return m_SortColumn; }
            set { m_SortColumn = value; Changed(); }
        }

        public ListSortDirection SortDirection { get; set; }

        /// <summary>The column whose values group the rows, or null for no groups.</summary>
        public GridColumn GroupColumn
        {
            get { return m_GroupColumn; }
            set { m_GroupColumn = value; Changed(); }
        }

        /// <summary>The groups at the last layout, in display order.</summary>
        public IList<GridGroup> Groups
        {
            get { Host?.EnsureLayout(); return m_Groups; }
        }

        public int GroupHeadingHeight { get; set; } = 20;

        public bool ShowColumnHeaders { get; set; } = true;

        public bool ShowRowHeaders { get; set; }

        public bool ShowTreeButtons { get; set; } = true;

        public bool ShowTreeLines { get; set; }

        public bool ShowRootLines { get; set; } = true;

        public bool HideSelection { get; set; } = true;

        public bool AutoGenerateBoundColumns { get; set; }

        public ColumnClickBehavior ColumnClickBehavior { get; set; } = ColumnClickBehavior.Sort;

        public RowHighlightType RowHighlightType { get; set; }

        /// <summary>The first row shown at this level, or null.</summary>
        public GridRow GetFirstVisibleRow()
        {
            return Host?.VisibleRows().FirstOrDefault(r => r.OwnerGrid == this);
        }

        /// <summary>Expands every row and group at this level and below.</summary>
        public void ExpandAll()
        {
            foreach (var group in Groups)
                group.Expanded = true;
            Expand(Rows);
        }

        private static void Expand(GridRowCollection rows)
        {
            foreach (var row in rows)
            {
                if (row is NestedGridRow nested)
                {
                    nested.NestedGrid.ExpandAll();
                    continue;
                }
                if (row.HasRows)
                    row.Expanded = true;
                Expand(row.NestedRows);
            }
        }

        /// <summary>The rows in display order: sorted by the sort column when there is one.</summary>
        internal List<GridRow> Ordered(IEnumerable<GridRow> rows)
        {
            var list = rows.Where(r => !r.GetFilteredOut()).ToList();
            var column = m_SortColumn;
            if (column != null && Columns.Contains(column))
            {
                var keyed = list.Select((r, i) => new { Row = r, Index = i }).ToList();
                keyed.Sort((a, b) =>
                {
                    if (a.Row is NestedGridRow || b.Row is NestedGridRow)
                        return a.Index.CompareTo(b.Index);
                    var result = column.CompareValues(a.Row.GetCellValue(column), b.Row.GetCellValue(column));
                    if (SortDirection == ListSortDirection.Descending)
                        result = -result;
                    return result != 0 ? result : a.Index.CompareTo(b.Index);
                });
                list = keyed.Select(k => k.Row).ToList();
            }
            return list;
        }

        /// <summary>Groups the shown rows by the group column, keeping each group's expanded state.</summary>
        internal List<GridGroup> BuildGroups(List<GridRow> ordered)
        {
            var groups = new List<GridGroup>();
            var byValue = new Dictionary<string, GridGroup>();
            foreach (var row in ordered)
            {
                var value = row.GetCellValue(m_GroupColumn);
                var key = m_GroupColumn.GetGroupText(value);
                if (!byValue.TryGetValue(key, out var group))
                {
                    group = new GridGroup(this, value, key);
                    if (m_GroupStates.TryGetValue(key, out var expanded))
                        group.SetExpandedQuietly(expanded);
                    byValue.Add(key, group);
                    groups.Add(group);
                }
                group.Rows.Add(row);
            }
            groups.Sort((a, b) => m_GroupColumn.CompareValues(a.Value, b.Value));
            m_Groups = groups;
            return groups;
        }

        internal void RememberGroupState(GridGroup group)
        {
            m_GroupStates[group.Text] = group.Expanded;
        }

        /// <summary>Tells the control that rows or columns changed.</summary>
        internal void Changed()
        {
            Host?.RowsChanged();
        }

        /// <summary>Column positions at the last layout.</summary>
        internal Dictionary<GridColumn, System.Drawing.Rectangle> ColumnBounds { get; } = new Dictionary<GridColumn, System.Drawing.Rectangle>();

        internal int Left { get; set; }
    }
}
