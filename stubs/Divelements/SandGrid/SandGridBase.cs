// Stands in for Divelements SandGrid: the grid control. Its licence call keeps the key and checks nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandGrid.Rendering;

namespace Divelements.SandGrid
{
    /// <summary>
    /// A grid control: shows the columns and rows of its primary grid, with nested rows, nested
    /// grids and groups; sorts by a clicked column; selects, checks, expands and edits rows and
    /// raises an event for each.
    /// </summary>
    public class SandGridBase : Control
    {
        private const int HeaderHeight = Options.GridMetrics.HeaderHeight;
        private const int LevelIndent = Options.GridMetrics.LevelIndent;

        private static string s_ProductKey;

        private readonly List<LayoutItem> m_Layout = new List<LayoutItem>();
        private readonly VScrollBar m_ScrollBar = new VScrollBar();
        private bool m_LayoutDirty = true;
        private bool m_Scrolling;
        private int m_ContentHeight;
        private GridElement m_FocusedElement;
        private RendererBase m_Renderer = new WindowsXPRenderer();
        private Control m_EditorControl;
        private GridRow m_EditRow;
        private GridColumn m_EditColumn;

        /// <summary>Keeps the product key; there is no licence behind it.</summary>
        public static void ActivateProduct(string key)
        {
            s_ProductKey = key;
        }

        public SandGridBase()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            PrimaryGrid = new InnerGrid(this);
            m_ScrollBar.Dock = DockStyle.Right;
            m_ScrollBar.Visible = false;
            m_ScrollBar.ValueChanged += (s, e) => Invalidate();
            Controls.Add(m_ScrollBar);
        }

        #region Events

        public event SelectionChangedEventHandler SelectionChanged;
        public event GridRowCheckEventHandler BeforeCheck;
        public event GridRowCheckEventHandler AfterCheck;
        public event GridChooseEditorEventHandler ChooseEditor;
        public event GridBeforeEditEventHandler BeforeEdit;
        public event GridAfterEditEventHandler AfterEdit;
        public event GridRowExpandCollapseEventHandler BeforeExpand;
        public event GridRowExpandCollapseEventHandler AfterExpand;
        public event GridRowExpandCollapseEventHandler BeforeCollapse;
        public event GridRowExpandCollapseEventHandler AfterCollapse;

        #endregion

        #region Content

        /// <summary>The top level of the grid.</summary>
        [Browsable(false)]
        public InnerGrid PrimaryGrid { get; }

        [Browsable(false)]
        public GridRowCollection Rows
        {
            get { return PrimaryGrid.Rows; }
        }

        [Browsable(false)]
        public GridColumnCollection Columns
        {
            get { return PrimaryGrid.Columns; }
        }

        public GridColumn PrimaryColumn
        {
            get { return PrimaryGrid.PrimaryColumn; }
            set { PrimaryGrid.PrimaryColumn = value; }
        }

        public GridColumn SortColumn
        {
            get { return PrimaryGrid.SortColumn; }
            set { PrimaryGrid.SortColumn = value; }
        }

        public GridColumn GroupColumn
        {
            get { return PrimaryGrid.GroupColumn; }
            set { PrimaryGrid.GroupColumn = value; }
        }

        #endregion

        #region Options

        public bool ShowColumnHeaders
        {
            get { return PrimaryGrid.ShowColumnHeaders; }
            set { PrimaryGrid.ShowColumnHeaders = value; RowsChanged(); }
        }

        public bool ShowRowHeaders
        {
            get { return PrimaryGrid.ShowRowHeaders; }
            set { PrimaryGrid.ShowRowHeaders = value; }
        }

        public bool ShowTreeButtons
        {
            get { return PrimaryGrid.ShowTreeButtons; }
            set { PrimaryGrid.ShowTreeButtons = value; RowsChanged(); }
        }

        public bool ShowTreeLines
        {
            get { return PrimaryGrid.ShowTreeLines; }
            set { PrimaryGrid.ShowTreeLines = value; Invalidate(); }
        }

        public bool ShowRootLines
        {
            get { return PrimaryGrid.ShowRootLines; }
            set { PrimaryGrid.ShowRootLines = value; Invalidate(); }
        }

        public bool HideSelection
        {
            get { return PrimaryGrid.HideSelection; }
            set { PrimaryGrid.HideSelection = value; Invalidate(); }
        }

        public ColumnClickBehavior ColumnClickBehavior
        {
            get { return PrimaryGrid.ColumnClickBehavior; }
            set { PrimaryGrid.ColumnClickBehavior = value; }
        }

        public RowHighlightType RowHighlightType
        {
            get { return PrimaryGrid.RowHighlightType; }
            set { PrimaryGrid.RowHighlightType = value; }
        }

        public bool AutoGenerateBoundColumns
        {
            get { return PrimaryGrid.AutoGenerateBoundColumns; }
            set { PrimaryGrid.AutoGenerateBoundColumns = value; }
        }

        /// <summary>True to show a check box on each row of the primary grid.</summary>
        public bool CheckBoxes
        {
            get { return PrimaryGrid.CheckBoxes; }
            set { PrimaryGrid.CheckBoxes = value; RowsChanged(); }
        }

        public GridLinesDisplayType GridLines
        {
            get { return PrimaryGrid.GridLines; }
            set { PrimaryGrid.GridLines = value; Invalidate(); }
        }

        public bool AllowMultipleSelection { get; set; } = true;

        /// <summary>True to draw the tree buttons as arrows instead of plus and minus boxes.</summary>
        public bool ArrowAsExpandButton { get; set; }

        /// <summary>How far the nested grids of the primary grid are indented.</summary>
        public int IndentationSize
        {
            get { return PrimaryGrid.IndentationSize; }
            set { PrimaryGrid.IndentationSize = value; RowsChanged(); }
        }

        private BorderStyle m_BorderStyle = BorderStyle.None;

        /// <summary>The border drawn around the grid.</summary>
        public BorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set { m_BorderStyle = value; UpdateStyles(); RecreateHandleIfCreated(); }
        }

        private void RecreateHandleIfCreated()
        {
            if (IsHandleCreated)
                RecreateHandle();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var parameters = base.CreateParams;
                if (m_BorderStyle == BorderStyle.FixedSingle)
                    parameters.Style |= 0x00800000;
                else if (m_BorderStyle == BorderStyle.Fixed3D)
                    parameters.ExStyle |= 0x00000200;
                return parameters;
            }
        }

        public bool AllowGroupCollapse { get; set; } = true;

        public bool ReadOnly { get; set; }

        public bool HighlightImages { get; set; } = true;

        public int ImageTextSeparation { get; set; } = 2;

        public string NullRepresentation { get; set; } = string.Empty;

        public KeyboardEditMode KeyboardEditMode { get; set; } = KeyboardEditMode.F2;

        public MouseEditMode MouseEditMode { get; set; } = MouseEditMode.DoubleClick;

        public RowDragBehavior RowDragBehavior { get; set; }

        public RowEditMode RowEditMode { get; set; }

        public SelectionGranularity SelectionGranularity { get; set; }

        public WhitespaceClickBehavior WhitespaceClickBehavior { get; set; } = WhitespaceClickBehavior.ClearSelection;

        public GroupHeadingClickBehavior GroupHeadingClickBehavior { get; set; } = GroupHeadingClickBehavior.ClickButton;

        public ParentRowDoubleClickBehavior ParentRowDoubleClick { get; set; } = ParentRowDoubleClickBehavior.ExpandCollapse;

        /// <summary>Draws the headers, group headings and nested grid borders.</summary>
        public RendererBase Renderer
        {
            get { return m_Renderer; }
            set { m_Renderer = value ?? new WindowsXPRenderer(); Invalidate(); }
        }

        #endregion

        #region Selection and focus

        /// <summary>The selected rows of the primary grid.</summary>
        [Browsable(false)]
        public SelectedElementCollection SelectedElements
        {
            get { return PrimaryGrid.SelectedElements; }
        }

        /// <summary>The element the keyboard acts on.</summary>
        [Browsable(false)]
        public GridElement FocusedElement
        {
            get { return m_FocusedElement; }
            set { m_FocusedElement = value; Invalidate(); }
        }

        /// <summary>Makes the element the only selected one, and the focused one.</summary>
        public void SelectElement(GridElement element)
        {
            Select(element, null, false);
            m_FocusedElement = element;
            Invalidate();
        }

        /// <summary>Makes a cell (and its row) the only selected one.</summary>
        public void SelectElement(GridCell cell)
        {
            var row = cell?.ParentRow;
            Select(row, cell, false);
            m_FocusedElement = row;
            Invalidate();
        }

        /// <summary>Selects an element in its grid level; without add, every other level's selection is cleared.</summary>
        private void Select(GridElement element, GridCell cell, bool add)
        {
            var target = element?.Grid ?? PrimaryGrid;
            if (!add)
            {
                foreach (var grid in AllGrids().Where(g => g != target))
                    grid.SelectedElements.Clear();
            }
            target.SelectedElements.Set(element == null ? new GridElement[0] : new[] { element }, cell, add);
        }

        /// <summary>The primary grid and every nested grid in it.</summary>
        private IEnumerable<InnerGrid> AllGrids()
        {
            var pending = new Stack<InnerGrid>();
            pending.Push(PrimaryGrid);
            while (pending.Count > 0)
            {
                var grid = pending.Pop();
                yield return grid;
                var rows = new Stack<GridRow>(grid.Rows);
                while (rows.Count > 0)
                {
                    var row = rows.Pop();
                    if (row is NestedGridRow nested)
                        pending.Push(nested.NestedGrid);
                    foreach (var child in row.NestedRows)
                        rows.Push(child);
                }
            }
        }

        /// <summary>Scrolls so that the element is in view.</summary>
        public void ScrollElementIntoView(GridElement element)
        {
            EnsureLayout();
            var item = m_Layout.FirstOrDefault(i => i.Element == element);
            if (item == null)
                return;
            var top = item.Bounds.Y;
            var height = ScrollableViewportBounds.Height;
            if (top < VScrollOffset)
                VScrollOffset = top;
            else if (top + item.Bounds.Height > VScrollOffset + height)
                VScrollOffset = top + item.Bounds.Height - height;
        }

        /// <summary>The element at a point in grid coordinates (see <see cref="PointToGrid"/>): a row, a group, or null.</summary>
        public GridElement GetElementAt(Point location)
        {
            EnsureLayout();
            var item = m_Layout.FirstOrDefault(i => !i.IsHeader && i.Bounds.Contains(location));
            return item == null ? null : item.Element;
        }

        /// <summary>The part of the client area the rows scroll in: below the column headers, left of the scroll bar.</summary>
        [Browsable(false)]
        public Rectangle ScrollableViewportBounds
        {
            get
            {
                var top = HeaderSpace;
                var width = ClientSize.Width - (m_Scrolling ? m_ScrollBar.Width : 0);
                return new Rectangle(0, top, Math.Max(0, width), Math.Max(0, ClientSize.Height - top));
            }
        }

        /// <summary>Turns a point of the client area into grid coordinates, where the first row starts at 0 and scrolling is undone.</summary>
        public Point PointToGrid(Point clientPoint)
        {
            return new Point(clientPoint.X, clientPoint.Y - HeaderSpace + VScrollOffset);
        }

        /// <summary>Turns grid coordinates into a point of the client area.</summary>
        internal Rectangle GridToClient(Rectangle gridBounds)
        {
            gridBounds.Offset(0, HeaderSpace - VScrollOffset);
            return gridBounds;
        }

        /// <summary>The row the keyboard acts on.</summary>
        [Browsable(false)]
        public GridRow FocusedRow
        {
            get { return m_FocusedElement as GridRow; }
            set { FocusedElement = value; }
        }

        /// <summary>The vertical scroll position in pixels.</summary>
        [Browsable(false)]
        public int VScrollOffset
        {
            get { return m_Scrolling ? m_ScrollBar.Value : 0; }
            set
            {
                EnsureLayout();
                if (!m_Scrolling)
                    return;
                var max = Math.Max(0, m_ScrollBar.Maximum - m_ScrollBar.LargeChange + 1);
                m_ScrollBar.Value = Math.Max(0, Math.Min(max, value));
            }
        }

        internal void RaiseSelectionChanged(InnerGrid grid)
        {
            Invalidate();
            OnSelectionChanged(new SelectionChangedEventArgs(grid));
        }

        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }

        /// <summary>Drops what the grid remembers of a row that leaves it.</summary>
        internal void ForgetElement(GridRow row)
        {
            if (m_EditRow == row)
                EndEdit(false, false);
            if (m_FocusedElement == row)
                m_FocusedElement = null;
            row.OwnerGrid?.SelectedElements.Forget(row);
            foreach (var child in row.NestedRows)
                ForgetElement(child);
            if (row is NestedGridRow nested)
                foreach (var child in nested.NestedGrid.Rows)
                    ForgetElement(child);
        }

        #endregion

        #region Check and expand events

        private int m_CheckDepth;

        internal void RaiseBeforeCheck(GridRowCheckEventArgs e)
        {
            BeforeCheck?.Invoke(this, e);
        }

        internal void RaiseAfterCheck(GridRowCheckEventArgs e)
        {
            AfterCheck?.Invoke(this, e);
        }

        internal void BeginCheck()
        {
            if (m_CheckDepth++ == 0)
                BeginCheckedChanged();
        }

        internal void EndCheck()
        {
            if (--m_CheckDepth == 0)
                EndCheckedChanged();
        }

        /// <summary>Called before one or more check boxes change together.</summary>
        protected virtual void BeginCheckedChanged()
        {
        }

        /// <summary>Called after the check boxes changed together.</summary>
        protected virtual void EndCheckedChanged()
        {
        }

        internal void RaiseBeforeExpand(GridRowExpandCollapseEventArgs e) { BeforeExpand?.Invoke(this, e); }
        internal void RaiseAfterExpand(GridRowExpandCollapseEventArgs e) { AfterExpand?.Invoke(this, e); }
        internal void RaiseBeforeCollapse(GridRowExpandCollapseEventArgs e) { BeforeCollapse?.Invoke(this, e); }
        internal void RaiseAfterCollapse(GridRowExpandCollapseEventArgs e) { AfterCollapse?.Invoke(this, e); }

        #endregion

        #region Editing

        /// <summary>True while a cell editor is shown.</summary>
        [Browsable(false)]
        public bool EditorActive
        {
            get { return m_EditorControl != null; }
        }

        /// <summary>Set by an editor once its value has changed.</summary>
        [Browsable(false)]
        public bool EditorDirty { get; set; }

        /// <summary>Starts editing a cell: picks the editor, raises BeforeEdit and shows the editor over the cell.</summary>
        public bool BeginEdit(GridRow row, GridColumn column)
        {
            if (ReadOnly || row == null || column == null || !column.AllowEditing || !row.AllowEditing || row.Host != this)
                return false;
            EndEdit(true, false);
            var choose = new GridChooseEditorEventArgs(row, column, typeof(GridTextEditor));
            ChooseEditor?.Invoke(this, choose);
            var editor = choose.EditorType == null ? null : Activator.CreateInstance(choose.EditorType, true) as IGridCellEditor;
            if (!(editor is Control control))
                return false;
            editor.InitializeContext(this, row, column);
            var value = row.GetCellValue(column);
            if (value != null && (editor.DesiredType == null || editor.DesiredType.IsInstanceOfType(value)))
                editor.EditorValue = value;
            else if (value != null && editor.DesiredType == typeof(string))
                editor.EditorValue = column.FormatValue(value, NullRepresentation);
            var before = new GridBeforeEditEventArgs(row, column, editor);
            BeforeEdit?.Invoke(this, before);
            if (before.Cancel)
            {
                control.Dispose();
                return false;
            }
            ScrollElementIntoView(row);
            var bounds = GetCellBounds(row, column);
            if (editor.FixedHeight > 0)
                bounds.Height = editor.FixedHeight;
            if (control is UserControl userControl)
                userControl.BorderStyle = editor.HostBorderStyle;
            control.Bounds = GridToClient(bounds);
            m_EditRow = row;
            m_EditColumn = column;
            m_EditorControl = control;
            EditorDirty = false;
            Controls.Add(control);
            control.BringToFront();
            control.Focus();
            editor.StartEdit(true);
            EditorDirty = false;
            return true;
        }

        /// <summary>
        /// Ends the edit. With commit, AfterEdit gets the editor's value and, unless cancelled, the
        /// cell takes it. With focusGrid, the grid takes the focus back.
        /// </summary>
        public void EndEdit(bool commit, bool focusGrid)
        {
            var control = m_EditorControl;
            if (control == null)
                return;
            var row = m_EditRow;
            var column = m_EditColumn;
            m_EditorControl = null;
            m_EditRow = null;
            m_EditColumn = null;
            if (commit)
            {
                var after = new GridAfterEditEventArgs(row, column, ((IGridCellEditor)control).EditorValue);
                AfterEdit?.Invoke(this, after);
                var index = column.Index;
                if (!after.Cancel && index >= 0 && index < row.Cells.Count)
                    row.Cells[index].Value = after.Value;
            }
            Controls.Remove(control);
            control.Dispose();
            EditorDirty = false;
            if (focusGrid)
                Focus();
            Invalidate();
        }

        #endregion

        #region Layout

        private class LayoutItem
        {
            public GridElement Element;
            public InnerGrid Grid;
            public bool IsHeader;
            public Rectangle Bounds;
            public int Level;
        }

        private int HeaderSpace
        {
            get { return PrimaryGrid.ShowColumnHeaders ? HeaderHeight : 0; }
        }

        /// <summary>Marks the layout for renewal and draws again.</summary>
        internal void RowsChanged()
        {
            m_LayoutDirty = true;
            Invalidate();
        }

        internal void EnsureLayout()
        {
            if (!m_LayoutDirty)
                return;
            m_LayoutDirty = false;
            m_Layout.Clear();
            using (var graphics = CreateGraphics())
            {
                var width = ClientSize.Width - (m_Scrolling ? m_ScrollBar.Width : 0);
                var y = 0;
                LayoutGrid(graphics, PrimaryGrid, 0, width, ref y);
                PrimaryGrid.Bounds = new Rectangle(0, 0, width, y);
                m_ContentHeight = y;
                var viewport = ClientSize.Height - HeaderSpace;
                var needScroll = y > viewport && viewport > 0;
                if (needScroll != m_Scrolling)
                {
                    // With the bar the rows get narrower (never shorter), without it wider (never
                    // taller), so one more layout settles it.
                    m_Scrolling = needScroll;
                    m_ScrollBar.Visible = needScroll;
                    m_LayoutDirty = true;
                    EnsureLayout();
                    return;
                }
                if (needScroll)
                {
                    m_ScrollBar.Maximum = y;
                    m_ScrollBar.LargeChange = Math.Max(1, viewport);
                    m_ScrollBar.SmallChange = 18;
                    if (m_ScrollBar.Value > y - viewport + 1)
                        m_ScrollBar.Value = Math.Max(0, y - viewport + 1);
                }
            }
        }

        private void LayoutGrid(Graphics graphics, InnerGrid grid, int left, int width, ref int y)
        {
            grid.Left = left;
            LayoutColumns(graphics, grid, left + (grid.ShowRowHeaders ? grid.RowHeaderSize : 0), width);
            if (grid.ShowColumnHeaders && grid.Columns.Count > 0 && grid != PrimaryGrid)
            {
                m_Layout.Add(new LayoutItem { Grid = grid, IsHeader = true, Bounds = new Rectangle(left, y, width - left, HeaderHeight) });
                y += HeaderHeight;
            }
            var rows = grid.Ordered(grid.Rows);
            if (grid.GroupColumn != null && grid.Columns.Contains(grid.GroupColumn))
            {
                foreach (var group in grid.BuildGroups(rows))
                {
                    group.Bounds = new Rectangle(left, y, width - left, grid.GroupHeadingHeight);
                    m_Layout.Add(new LayoutItem { Element = group, Grid = grid, Bounds = group.Bounds });
                    y += grid.GroupHeadingHeight;
                    if (group.Expanded)
                        foreach (var row in group.Rows)
                            LayoutRow(graphics, row, 0, left, width, ref y);
                }
                return;
            }
            grid.BuildGroups(new List<GridRow>());
            foreach (var row in rows)
                LayoutRow(graphics, row, 0, left, width, ref y);
        }

        private void LayoutRow(Graphics graphics, GridRow row, int level, int left, int width, ref int y)
        {
            var height = row.Measure(graphics);
            var bounds = new Rectangle(left, y, width - left, height);
            row.Bounds = bounds;
            m_Layout.Add(new LayoutItem { Element = row, Grid = row.OwnerGrid, Bounds = bounds, Level = level });
            y += height;
            if (row is NestedGridRow nested)
            {
                var top = y;
                var indent = nested.OwnerGrid.IndentationSize;
                LayoutGrid(graphics, nested.NestedGrid, left + indent, width, ref y);
                nested.NestedGrid.Bounds = new Rectangle(left + indent, top, width - left - indent, y - top);
                return;
            }
            if (!row.Expanded)
                return;
            foreach (var child in row.OwnerGrid.Ordered(row.NestedRows))
            {
                if (child is NestedGridRow)
                    LayoutRow(graphics, child, level + 1, left + row.OwnerGrid.IndentationSize * (level + 1), width, ref y);
                else
                    LayoutRow(graphics, child, level + 1, left, width, ref y);
            }
        }

        private void LayoutColumns(Graphics graphics, InnerGrid grid, int left, int width)
        {
            grid.ColumnBounds.Clear();
            var visible = grid.Columns.Where(c => c.Visible).ToList();
            if (visible.Count == 0)
                return;
            var widths = visible.ToDictionary(c => c, c => IsFitToContent(c) ? ContentWidth(graphics, grid, c) : c.Width);
            var fixedWidth = visible.Where(c => !IsFill(c)).Sum(c => widths[c]);
            var fills = visible.Where(IsFill).ToList();
            var remaining = Math.Max(0, width - left - fixedWidth);
            var x = left;
            foreach (var column in visible)
            {
                var w = widths[column];
                if (IsFill(column))
                    w = Math.Max(column.MinimumWidth, remaining / fills.Count);
                grid.ColumnBounds[column] = new Rectangle(x, 0, w, 0);
                x += w;
            }
        }

        private static bool IsFitToContent(GridColumn column)
        {
            switch (column.AutoSize)
            {
                case ColumnAutoSizeMode.AllCells:
                case ColumnAutoSizeMode.Contents:
                case ColumnAutoSizeMode.DataCells:
                case ColumnAutoSizeMode.FitToContent:
                case ColumnAutoSizeMode.Grow:
                case ColumnAutoSizeMode.UseHeaderText:
                    return true;
                default:
                    return column.ResizeBehavior == ElementResizeBehavior.AutoSize;
            }
        }

        /// <summary>The width a column's header and/or cells need, as its auto-size mode says.</summary>
        private int ContentWidth(Graphics graphics, InnerGrid grid, GridColumn column)
        {
            var width = 0;
            var mode = column.AutoSize;
            if (mode != ColumnAutoSizeMode.DataCells && mode != ColumnAutoSizeMode.Contents)
                width = TextRenderer.MeasureText(graphics, column.HeaderText, Font).Width + 12;
            if (mode != ColumnAutoSizeMode.UseHeaderText)
            {
                var extra = column == grid.PrimaryColumn ? (grid.ShowTreeButtons ? LevelIndent : 0) + (grid.CheckBoxes ? LevelIndent : 0) : 0;
                var rows = new Stack<GridRow>(grid.Rows);
                while (rows.Count > 0)
                {
                    var row = rows.Pop();
                    if (row is NestedGridRow || row.GetFilteredOut())
                        continue;
                    var text = column.FormatValue(row.GetCellValue(column), NullRepresentation);
                    width = Math.Max(width, TextRenderer.MeasureText(graphics, text, row.Font).Width + 8 + extra);
                    foreach (var child in row.NestedRows)
                        rows.Push(child);
                }
            }
            if (mode == ColumnAutoSizeMode.Grow)
                width = Math.Max(width, column.Width);
            return Math.Max(column.MinimumWidth, width);
        }

        private static bool IsFill(GridColumn column)
        {
            switch (column.AutoSize)
            {
                case ColumnAutoSizeMode.Fill:
                case ColumnAutoSizeMode.Spring:
                case ColumnAutoSizeMode.DataFill:
                case ColumnAutoSizeMode.Remaining:
                case ColumnAutoSizeMode.MainColumn:
                    return true;
                default:
                    return column.ResizeBehavior == ElementResizeBehavior.FillAvailableSpace || column.ResizeBehavior == ElementResizeBehavior.FillRemaining || column.ResizeBehavior == ElementResizeBehavior.Stretch;
            }
        }

        private int LevelOf(GridRow row)
        {
            var level = 0;
            for (var parent = row.ParentRow; parent != null && parent.OwnerGrid == row.OwnerGrid && !(row is NestedGridRow); parent = parent.ParentRow)
                level++;
            return level;
        }

        /// <summary>Where the tree button of a row is drawn.</summary>
        internal Rectangle GetExpandButtonBounds(GridRow row)
        {
            var x = row.OwnerGrid.Left + LevelOf(row) * row.OwnerGrid.IndentationSize + 4;
            return new Rectangle(x, row.Bounds.Y + (row.Bounds.Height - 9) / 2, 8, 8);
        }

        /// <summary>Where the check box of a row is drawn.</summary>
        internal Rectangle GetCheckBoxBounds(GridRow row)
        {
            var x = row.OwnerGrid.Left + LevelOf(row) * row.OwnerGrid.IndentationSize + (row.OwnerGrid.ShowTreeButtons ? LevelIndent : 0) + 1;
            return new Rectangle(x, row.Bounds.Y + (row.Bounds.Height - 13) / 2, 13, 13);
        }

        /// <summary>The bounds of a row's cell in a column; the primary column leaves room for the tree button and check box.</summary>
        internal Rectangle GetCellBounds(GridRow row, GridColumn column)
        {
            var grid = row.OwnerGrid;
            if (grid == null || !grid.ColumnBounds.TryGetValue(column, out var columnBounds))
                return Rectangle.Empty;
            var x = columnBounds.X;
            var w = columnBounds.Width;
            if (column == grid.PrimaryColumn)
            {
                var inset = LevelOf(row) * grid.IndentationSize + (grid.ShowTreeButtons ? LevelIndent : 0) + (grid.CheckBoxes ? LevelIndent : 0);
                x += inset;
                w -= inset;
            }
            return new Rectangle(x, row.Bounds.Y, Math.Max(0, w), row.Bounds.Height);
        }

        private LayoutItem HitTest(Point location)
        {
            EnsureLayout();
            if (location.Y < HeaderSpace)
                return new LayoutItem { Grid = PrimaryGrid, IsHeader = true, Bounds = new Rectangle(0, 0, ClientSize.Width, HeaderSpace) };
            var point = PointToGrid(location);
            return m_Layout.FirstOrDefault(i => i.Bounds.Contains(point));
        }

        /// <summary>The shown rows in display order.</summary>
        internal IEnumerable<GridRow> VisibleRows()
        {
            EnsureLayout();
            return m_Layout.Select(i => i.Element).OfType<GridRow>().Where(r => !(r is NestedGridRow));
        }

        internal FocusableGridElement GetAdjacentElement(FocusableGridElement element, int step)
        {
            EnsureLayout();
            var elements = m_Layout.Select(i => i.Element).OfType<FocusableGridElement>().Where(e => !(e is NestedGridRow)).ToList();
            var index = elements.IndexOf(element);
            if (index < 0)
                return null;
            index += step;
            return index >= 0 && index < elements.Count ? elements[index] : null;
        }

        internal GridRow GetAdjacentVisibleRow(GridRow row, int step)
        {
            var rows = VisibleRows().ToList();
            var index = rows.IndexOf(row);
            if (index < 0)
                return null;
            index += step;
            return index >= 0 && index < rows.Count ? rows[index] : null;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RowsChanged();
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            EnsureLayout();
            var viewport = ScrollableViewportBounds;
            var offset = VScrollOffset;
            var state = e.Graphics.Save();
            e.Graphics.SetClip(viewport);
            e.Graphics.TranslateTransform(0, viewport.Top - offset);
            var context = new RenderingContext(e.Graphics, Font, m_Renderer, RightToLeft == RightToLeft.Yes);
            foreach (var item in m_Layout)
            {
                if (item.Bounds.Bottom < offset || item.Bounds.Top > offset + viewport.Height)
                    continue;
                if (item.IsHeader)
                {
                    DrawHeaders(e.Graphics, item.Grid, item.Bounds);
                }
                else if (item.Element is GridGroup group)
                {
                    m_Renderer.DrawGroupHeading(e.Graphics, item.Bounds, group, Font);
                }
                else if (item.Element is GridRow row)
                {
                    var columns = row.OwnerGrid.Columns.Where(c => c.Visible).ToArray();
                    row.Draw(context, columns);
                    if (row == m_FocusedElement && Focused)
                        ControlPaint.DrawFocusRectangle(e.Graphics, row.Bounds);
                    if (row is NestedGridRow nested)
                        DrawNestedBorder(e.Graphics, nested);
                }
            }
            e.Graphics.Restore(state);
            if (PrimaryGrid.ShowColumnHeaders && PrimaryGrid.Columns.Count > 0)
                DrawHeaders(e.Graphics, PrimaryGrid, new Rectangle(0, 0, ClientSize.Width, HeaderHeight));
        }

        private void DrawHeaders(Graphics graphics, InnerGrid grid, Rectangle bounds)
        {
            using (var brush = new SolidBrush(SystemColors.Control))
                graphics.FillRectangle(brush, bounds);
            foreach (var pair in grid.ColumnBounds)
            {
                var b = new Rectangle(pair.Value.X, bounds.Y, pair.Value.Width, bounds.Height);
                m_Renderer.DrawColumnHeader(graphics, b, pair.Key, Font, grid.SortColumn == pair.Key, grid.SortDirection == ListSortDirection.Descending);
            }
        }

        private void DrawNestedBorder(Graphics graphics, NestedGridRow nested)
        {
            var items = m_Layout.Where(i => i.Grid == nested.NestedGrid).ToList();
            if (items.Count == 0)
                return;
            var top = items.Min(i => i.Bounds.Top);
            var bottom = items.Max(i => i.Bounds.Bottom);
            var left = nested.NestedGrid.Left;
            m_Renderer.DrawNestedGridBorder(graphics, nested.NestedGrid, new Rectangle(left, top, ClientSize.Width - left - (m_Scrolling ? m_ScrollBar.Width : 0) - 1, bottom - top - 1));
        }

        #endregion

        #region Mouse and keyboard

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A click in the grid outside the editor ends the edit and keeps its value.
            EndEdit(true, false);
            Focus();
            var item = HitTest(e.Location);
            if (item == null)
            {
                if (WhitespaceClickBehavior == WhitespaceClickBehavior.ClearSelection)
                    foreach (var grid in AllGrids())
                        grid.SelectedElements.Clear();
                return;
            }
            if (item.IsHeader)
            {
                ClickHeader(item.Grid, e.Location);
                return;
            }
            var gridPoint = PointToGrid(e.Location);
            if (item.Element is GridGroup group)
            {
                if (AllowGroupCollapse)
                    group.Expanded = !group.Expanded;
                return;
            }
            var row = (GridRow)item.Element;
            if (row is NestedGridRow)
                return;
            if (row.HasRows && row.OwnerGrid.ShowTreeButtons && GetExpandButtonBounds(row).Contains(gridPoint))
            {
                row.Expanded = !row.Expanded;
                return;
            }
            if (e.Button == MouseButtons.Left && row.OwnerGrid.CheckBoxes && GetCheckBoxBounds(row).Contains(gridPoint))
            {
                row.ClickCheckBox();
                return;
            }
            var column = ColumnAt(row, e.Location);
            if (e.Button == MouseButtons.Left && column != null && column.OnCellMouseDown(row, GetCellBounds(row, column), gridPoint))
            {
                Invalidate();
                return;
            }
            var cell = column != null && column.Index < row.Cells.Count ? row.Cells[column.Index] : null;
            var wasSelected = row.Selected && SelectedElements.Count == 1;
            if (e.Button == MouseButtons.Left || !row.Selected)
            {
                var add = AllowMultipleSelection && (ModifierKeys & Keys.Control) == Keys.Control;
                if (add && row.Selected)
                    row.Selected = false;
                else
                    Select(row, cell, add);
            }
            m_FocusedElement = row;
            if (e.Button == MouseButtons.Left && cell != null)
                cell.OnClicked();
            row.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && column != null && (MouseEditMode == MouseEditMode.SingleClick || (MouseEditMode == MouseEditMode.Click && wasSelected)))
                BeginEdit(row, column);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (GetElementAt(PointToGrid(e.Location)) is GridRow row && !(row is NestedGridRow))
                row.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (!(GetElementAt(PointToGrid(e.Location)) is GridRow row) || row is NestedGridRow)
                return;
            var column = ColumnAt(row, e.Location);
            if (MouseEditMode == MouseEditMode.DoubleClick && column != null && column.AllowEditing && row.AllowEditing && !ReadOnly)
            {
                BeginEdit(row, column);
                return;
            }
            row.OnMouseDoubleClick(e);
        }

        private readonly ToolTip m_ToolTip = new ToolTip();
        private GridRow m_HotRow;
        private string m_ToolTipText;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var point = PointToGrid(e.Location);
            var row = e.Location.Y < HeaderSpace ? null : GetElementAt(point) as GridRow;
            if (row is NestedGridRow)
                row = null;
            if (row != m_HotRow)
            {
                if (m_HotRow != null)
                    m_HotRow.Hot = false;
                m_HotRow = row;
                if (row != null)
                    row.Hot = true;
            }
            var text = row?.TooltipAt(point);
            if (text != m_ToolTipText)
            {
                m_ToolTipText = text;
                m_ToolTip.SetToolTip(this, text);
                // A cell that draws a part under the mouse differently (a hot button) is drawn anew.
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (m_HotRow != null)
                m_HotRow.Hot = false;
            m_HotRow = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            VScrollOffset -= e.Delta / 120 * 3 * 18;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            var focused = m_FocusedElement as FocusableGridElement;
            var row = m_FocusedElement as GridRow ?? AllGrids().SelectMany(g => g.SelectedElements).OfType<GridRow>().FirstOrDefault();
            switch (e.KeyCode)
            {
                case Keys.Down:
                    if (focused == null) { var first = VisibleRows().FirstOrDefault(); if (first != null) SelectElement(first); }
                    else focused.AdvanceFocus(FocusAdvanceDirection.Next);
                    e.Handled = true;
                    break;
                case Keys.Up:
                    focused?.AdvanceFocus(FocusAdvanceDirection.Previous);
                    e.Handled = true;
                    break;
                case Keys.Right:
                    if (row != null && row.HasRows) row.Expanded = true;
                    break;
                case Keys.Left:
                    if (row != null && row.Expanded) row.Expanded = false;
                    break;
                case Keys.Space:
                    if (row != null && row.OwnerGrid.CheckBoxes) row.ClickCheckBox();
                    break;
                case Keys.F2:
                    if (row != null) BeginEdit(row, row.OwnerGrid.Columns.FirstOrDefault(c => c.Visible && c.AllowEditing));
                    break;
            }
        }

        private GridColumn ColumnAt(GridRow row, Point location)
        {
            foreach (var pair in row.OwnerGrid.ColumnBounds)
            {
                if (location.X >= pair.Value.X && location.X < pair.Value.Right)
                    return pair.Key;
            }
            return null;
        }

        private void ClickHeader(InnerGrid grid, Point location)
        {
            if (grid.ColumnClickBehavior != ColumnClickBehavior.Sort)
                return;
            var column = grid.ColumnBounds.FirstOrDefault(p => location.X >= p.Value.X && location.X < p.Value.Right).Key;
            if (column == null || !column.Clickable || column.AutoSortType == ColumnAutoSortType.None || column.AutoSortType == ColumnAutoSortType.DisableAutoSorting)
                return;
            if (grid.SortColumn == column)
                grid.SortDirection = grid.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            else
                grid.SortDirection = ListSortDirection.Ascending;
            grid.SortColumn = column;
        }

        #endregion
    }
}
