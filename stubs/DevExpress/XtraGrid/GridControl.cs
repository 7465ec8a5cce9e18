// Stands in for DevExpress: a grid control: it shows its main view's rows and columns in a Windows Forms data grid, edits a
// cell in the editor the column names, sorts on a header click, and passes focus, selection, clicks and
// the context menu on to the view.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Dragging;
using DevExpress.XtraEditors.Container;
using DevExpress.Utils.Drawing;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>
        /// Rows, headers and the cell editor live in a hosted Windows Forms DataGridView in virtual
        /// mode, which asks for each shown cell through CellValueNeeded. DevExpress's GridControl
        /// hosts no DataGridView and paints its views itself.
        /// </summary>
        private readonly DataGridView m_grid = new ViewGrid();
        private readonly List<GridColumn> m_columns = new List<GridColumn>();
        private InfoCollection m_infos;
        private object m_dataSource;
        private BaseView m_mainView;
        private bool m_showing;
        private int m_updateCount;
        private BaseEdit m_editor;

        public GridControl()
        {
            ViewCollection = new ViewCollection(this);
            RepositoryItems = new RepositoryItemCollection();
            EmbeddedNavigator = new ControlNavigator();
            m_grid.Dock = DockStyle.Fill;
            m_grid.VirtualMode = true;
            m_grid.ReadOnly = true;
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.AllowUserToResizeRows = false;
            m_grid.AutoGenerateColumns = false;
            m_grid.BackgroundColor = SystemColors.Window;
            m_grid.CellValueNeeded += OnCellValueNeeded;
            m_grid.CellFormatting += OnCellFormatting;
            m_grid.CellPainting += OnCellPainting;
            m_grid.Paint += OnGridPaint;
            m_grid.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            m_grid.CurrentCellChanged += OnCurrentCellChanged;
            m_grid.SelectionChanged += OnSelectionChanged;
            m_grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) ShowEditor(); };
            m_grid.CellClick += OnCellClick;
            m_grid.ColumnWidthChanged += (s, e) => { if (!m_showing && e.Column.Tag is GridColumn c) c.Width = e.Column.Width; };
            m_grid.KeyDown += OnGridKeyDown;
            m_grid.KeyPress += OnGridKeyPress;
            m_grid.MouseDown += (s, e) => (MainView as BaseView)?.RaiseMouseDown(e);
            m_grid.MouseUp += OnGridMouseUp;
            m_grid.Click += (s, e) => MainView?.RaiseClick();
            m_grid.DoubleClick += (s, e) => MainView?.RaiseDoubleClick();
            m_grid.Scroll += (s, e) => CloseEditor();
            m_grid.AllowDrop = true;
            m_grid.HandleCreated += (s, e) => { if (View != null) ShowFocus(View); };
            m_grid.DragOver += OnGridDragOver;
            m_grid.DragDrop += OnGridDragDrop;
            Controls.Add(m_grid);
        }

        /// <summary>A control placed on the grid (as by a designer) stands over the rows the grid draws.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != m_grid)
                e.Control.BringToFront();
        }

        /// <summary>The rows every view shows.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                CloseEditor();
                if (m_dataSource is IBindingList oldList) oldList.ListChanged -= OnListChanged;
                m_dataSource = value;
                var list = value is IListSource source ? source.GetList() : value;
                if (list is IBindingList newList) newList.ListChanged += OnListChanged;
                foreach (var view in ViewCollection) view.DataChanged();
                if (!ViewCollection.Contains(MainView)) MainView.DataChanged();
            }
        }

        /// <summary>
        /// Only stored: nothing in this stub reads it, and the DataSource setter takes the whole
        /// list. DevExpress uses DataMember to pick a list inside DataSource.
        /// </summary>
        public string DataMember { get; set; }

        public BaseView MainView
        {
            get { return m_mainView ?? (m_mainView = CreateDefaultView()); }
            set
            {
                m_mainView = value;
                if (value != null && value.GridControl != this) value.GridControl = this;
                ShowView(value, true);
            }
        }

        public BaseView DefaultView
        {
            // Here this is always MainView. In DevExpress, DefaultView is the view shown at the
            // top level, which differs from MainView while a detail view is maximized.
            get { return MainView; }
        }

        public ViewCollection ViewCollection { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; private set; }

        public object MenuManager { get; set; }

        public ControlNavigator EmbeddedNavigator { get; private set; }

        /// <summary>
        /// Only stored: this stub never shows a navigator. DevExpress shows the embedded navigator
        /// along the bottom of the control when this is true.
        /// </summary>
        public bool UseEmbeddedNavigator { get; set; }

        public BaseEdit ActiveEditor
        {
            get { return m_editor; }
        }

        /// <summary>
        /// A look-and-feel object that nothing in this stub reads, so colours come from the
        /// DataGridView and system brushes. DevExpress paints the control in the skin or style this
        /// object names.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>Makes a view of a registered kind.</summary>
        public BaseView CreateView(string viewName)
        {
            if (m_infos == null)
            {
                m_infos = new InfoCollection();
                RegisterAvailableViewsCore(m_infos);
            }
            var registrator = m_infos[viewName] ?? m_infos["GridView"];
            return registrator.CreateView(this);
        }

        protected virtual BaseView CreateDefaultView()
        {
            return CreateView("GridView");
        }

        protected virtual void RegisterAvailableViewsCore(InfoCollection infoCollection)
        {
            infoCollection.Add(new GridInfoRegistrator());
            infoCollection.Add(new BandedGridInfoRegistrator());
        }

        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount > 0 && --m_updateCount == 0) ShowView(MainView, true);
        }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        /// <summary>Reads the data source again.</summary>
        public void RefreshDataSource()
        {
            foreach (var view in ViewCollection) view.DataChanged();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (InvokeRequired) BeginInvoke((Action)RefreshDataSource);
            else RefreshDataSource();
        }

        private ColumnView View
        {
            get { return m_mainView as ColumnView; }
        }

        // ---- showing ----

        /// <summary>Shows the view's rows (and, with layout, its columns) again.</summary>
        internal void ShowView(BaseView view, bool layout)
        {
            if (view != m_mainView || m_updateCount > 0 || !(view is ColumnView cv)) return;
            m_showing = true;
            try
            {
                if (layout || m_grid.ColumnCount != ShownColumns(cv).Count)
                {
                    m_grid.RowCount = 0;
                    ShowColumns(cv);
                }
                if (m_grid.ColumnCount > 0) m_grid.RowCount = cv.RowCount;
                ShowSelection(cv);
                m_grid.Invalidate();
            }
            finally
            {
                m_showing = false;
            }
            ShowFocus(cv);
        }

        private static IList<GridColumn> ShownColumns(ColumnView view)
        {
            return view is BandedGridView banded ? banded.ShownColumns() : view.VisibleColumns;
        }

        private void ShowColumns(ColumnView view)
        {
            CloseEditor();
            m_columns.Clear();
            m_columns.AddRange(ShownColumns(view));
            m_grid.Columns.Clear();
            var firstRow = view.GetRow(0);
            foreach (var column in m_columns)
            {
                DataGridViewColumn shown = IsCheckColumn(column, firstRow) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                shown.HeaderText = column.Caption;
                shown.ToolTipText = column.ToolTip;
                shown.Name = column.Name ?? column.FieldName;
                shown.Tag = column;
                shown.SortMode = DataGridViewColumnSortMode.Programmatic;
                shown.MinimumWidth = Math.Max(2, column.MinWidth);
                shown.Width = Math.Max(shown.MinimumWidth, column.Width);
                if (view.OptionsView.ColumnAutoWidth && !column.OptionsColumn.FixedWidth)
                {
                    shown.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    shown.FillWeight = Math.Max(1, column.Width);
                }
                if (column.SortOrder != ColumnSortOrder.None)
                    shown.HeaderCell.SortGlyphDirection = column.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending;
                m_grid.Columns.Add(shown);
            }
            m_grid.RowHeadersVisible = view.OptionsView.ShowIndicator;
            m_grid.ColumnHeadersVisible = view.OptionsView.ShowColumnHeaders;
            m_grid.CellBorderStyle = view.OptionsView.ShowVerticalLines == DefaultBoolean.False ? DataGridViewCellBorderStyle.SingleHorizontal : DataGridViewCellBorderStyle.Single;
            m_grid.MultiSelect = view.OptionsSelection.MultiSelect;
            m_grid.SelectionMode = view.OptionsSelection.MultiSelect && view.OptionsSelection.MultiSelectMode == DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect
                ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            if (view is GridView gv && gv.RowHeight > 0) m_grid.RowTemplate.Height = gv.RowHeight;
            bool bands = view is BandedGridView bv && bv.OptionsView.ShowBands && bv.Bands.Count > 0;
            m_grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            m_grid.ColumnHeadersHeight = bands ? 2 * (Font.Height + 8) : Font.Height + 9;
        }

        private static bool IsCheckColumn(GridColumn column, object firstRow)
        {
            if (column.ColumnEdit is RepositoryItemCheckEdit) return true;
            if (column.ColumnEdit != null || firstRow == null || string.IsNullOrEmpty(column.FieldName)) return false;
            var property = TypeDescriptor.GetProperties(firstRow)[column.FieldName];
            return property != null && (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?));
        }

        internal void RefreshRow(ColumnView view, int rowHandle)
        {
            if (view == m_mainView && rowHandle >= 0 && rowHandle < m_grid.RowCount) m_grid.InvalidateRow(rowHandle);
        }

        internal void ShowFocus(ColumnView view)
        {
            if (view != m_mainView || m_showing || !m_grid.IsHandleCreated) return;
            int row = view.FocusedRowHandle;
            int column = view.FocusedColumn != null ? m_columns.IndexOf(view.FocusedColumn) : -1;
            if (row < 0 || row >= m_grid.Rows.Count || m_grid.ColumnCount == 0) return;
            if (column < 0) column = m_grid.CurrentCell != null ? m_grid.CurrentCell.ColumnIndex : 0;
            if (m_grid.CurrentCell != null && m_grid.CurrentCell.RowIndex == row && m_grid.CurrentCell.ColumnIndex == column) return;
            m_showing = true;
            try
            {
                if (m_grid.Columns[column].Visible) m_grid.CurrentCell = m_grid[column, row];
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is ArgumentOutOfRangeException)
            {
                // the grid refuses to move its current cell while it is busy; the focus stays in the view
            }
            finally
            {
                m_showing = false;
            }
        }

        internal void ShowSelection(ColumnView view)
        {
            if (view != m_mainView) return;
            bool wasShowing = m_showing;
            m_showing = true;
            try
            {
                m_grid.ClearSelection();
                foreach (var cell in view.GetSelectedCells())
                {
                    int c = m_columns.IndexOf(cell.Column);
                    if (cell.RowHandle < m_grid.RowCount && c >= 0) m_grid[c, cell.RowHandle].Selected = true;
                }
            }
            finally
            {
                m_showing = wasShowing;
            }
        }

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            var view = View;
            if (view == null || e.ColumnIndex >= m_columns.Count) return;
            var column = m_columns[e.ColumnIndex];
            var value = view.GetRowCellValue(e.RowIndex, column);
            if (m_grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                e.Value = value is bool b ? b : (object)false;
                return;
            }
            if (view is GridView gv && gv.MergesWithPrevious(e.RowIndex, column))
            {
                // A cell that merges with the row above shows empty text, so a merged run shows
                // its value only in its first row. DevExpress instead draws the whole run as one
                // cell spanning those rows.
                e.Value = string.Empty;
                return;
            }
            var editor = (view as GridView)?.GetCellEditor(e.RowIndex, column, false);
            e.Value = view.GetDisplayText(e.RowIndex, column, value, editor);
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (!(View is GridView view) || e.RowIndex < 0 || e.ColumnIndex >= m_columns.Count) return;
            var row = view.GetRowAppearance(e.RowIndex);
            var cell = view.GetCellAppearance(e.RowIndex, m_columns[e.ColumnIndex], row);
            if (!cell.BackColor.IsEmpty) e.CellStyle.BackColor = cell.BackColor;
            if (!cell.ForeColor.IsEmpty) e.CellStyle.ForeColor = cell.ForeColor;
            e.CellStyle.Font = cell.Font;
            if (!view.Appearance.SelectedRow.BackColor.IsEmpty) e.CellStyle.SelectionBackColor = view.Appearance.SelectedRow.BackColor;
            if (!view.Appearance.SelectedRow.ForeColor.IsEmpty) e.CellStyle.SelectionForeColor = view.Appearance.SelectedRow.ForeColor;
            switch (cell.TextOptions.HAlignment)
            {
                case HorzAlignment.Far: e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; break;
                case HorzAlignment.Center: e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter; break;
                case HorzAlignment.Near: e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft; break;
            }
        }

        /// <summary>In a banded view the column captions take the lower half of the header; the bands the upper.</summary>
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex >= 0 && e.ColumnIndex < m_columns.Count && View is GridView gridView)
            {
                var column = m_columns[e.ColumnIndex];
                var bounds = e.CellBounds;
                if (gridView is BandedGridView bv && bv.OptionsView.ShowBands && bv.Bands.Count > 0) bounds = new Rectangle(bounds.X, bounds.Y + bounds.Height / 2, bounds.Width, bounds.Height / 2);
                var info = new HeaderObjectInfoArgs(bounds, column.Caption, new Rectangle(bounds.X + 4, bounds.Y, Math.Max(0, bounds.Width - 20), bounds.Height));
                if (column.SortOrder != ColumnSortOrder.None)
                    info.InnerElements.Add(new DrawElementInfo(new SortGlyphPainter(column.SortOrder == ColumnSortOrder.Ascending), new ObjectInfoArgs(new Rectangle(bounds.Right - 14, bounds.Y + bounds.Height / 2 - 3, 8, 6))));
                var appearance = new AppearanceObject();
                appearance.Assign(column.AppearanceHeader);
                e.PaintBackground(e.CellBounds, false);
                if (gridView.RaiseCustomDrawColumnHeader(new ColumnHeaderCustomDrawEventArgs(new GraphicsCache(e.Graphics), column, info, appearance)))
                {
                    e.Handled = true;
                    return;
                }
            }
            if (e.RowIndex != -1 || e.ColumnIndex < 0 || !(View is BandedGridView view) || !view.OptionsView.ShowBands || view.Bands.Count == 0) return;
            e.PaintBackground(e.CellBounds, false);
            var lower = new Rectangle(e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height / 2, e.CellBounds.Width, e.CellBounds.Height / 2);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, lower, e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
            e.Handled = true;
        }

        private void OnGridPaint(object sender, PaintEventArgs e)
        {
            if (!(View is BandedGridView view) || !view.OptionsView.ShowBands || view.Bands.Count == 0 || !m_grid.ColumnHeadersVisible) return;
            int half = m_grid.ColumnHeadersHeight / 2;
            // Only leaf bands get a caption, drawn in the upper half of the header over the
            // columns each one holds. DevExpress also draws parent bands, in one header row per
            // band level.
            foreach (var band in view.LeafBands())
            {
                Rectangle bounds = Rectangle.Empty;
                foreach (var column in band.Columns)
                {
                    int index = m_columns.IndexOf(column);
                    if (index < 0) continue;
                    var r = m_grid.GetCellDisplayRectangle(index, -1, false);
                    if (r.Width == 0) continue;
                    bounds = bounds.IsEmpty ? r : Rectangle.Union(bounds, r);
                }
                if (bounds.IsEmpty) continue;
                bounds.Height = half;
                e.Graphics.FillRectangle(SystemBrushes.ControlLight, bounds);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                TextRenderer.DrawText(e.Graphics, band.Caption, m_grid.ColumnHeadersDefaultCellStyle.Font ?? Font, bounds, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        // ---- sorting ----

        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var view = View;
            if (view == null || e.Button != MouseButtons.Left || e.ColumnIndex < 0 || e.ColumnIndex >= m_columns.Count) return;
            var column = m_columns[e.ColumnIndex];
            if (!view.OptionsCustomization.AllowSort || column.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            var order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            // Without Ctrl, a click clears every other column's sort; with Ctrl, the other sorts
            // stay and this column is added or flipped. DevExpress instead adds a column to the
            // sort on Shift+click and clears a column's sort on Ctrl+click.
            if ((ModifierKeys & Keys.Control) == 0)
            {
                foreach (var other in view.Columns.Where(c => c != column && c.SortOrder != ColumnSortOrder.None).ToList()) other.SortOrder = ColumnSortOrder.None;
            }
            column.SortOrder = order;
            ShowView(view, true);
        }

        // ---- focus and selection ----

        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            var view = View;
            if (m_showing || view == null || m_grid.CurrentCell == null) return;
            CloseEditor();
            view.FocusedRowHandle = m_grid.CurrentCell.RowIndex;
            if (m_grid.CurrentCell.ColumnIndex < m_columns.Count) view.FocusedColumn = m_columns[m_grid.CurrentCell.ColumnIndex];
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            var view = View;
            if (m_showing || view == null) return;
            var cells = m_grid.SelectedCells.Cast<DataGridViewCell>()
                .Where(c => c.ColumnIndex < m_columns.Count)
                .Select(c => new GridCell(c.RowIndex, m_columns[c.ColumnIndex])).ToList();
            var rows = m_grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? cells.Select(c => c.RowHandle).Distinct().ToList() : new List<int>();
            view.TakeSelection(rows, m_grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? new List<GridCell>() : cells);
        }

        // ---- mouse and keys ----

        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            var view = View;
            if (view == null || e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= m_columns.Count) return;
            var column = m_columns[e.ColumnIndex];
            if (m_grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                if (view.CanEdit(column) && view.RaiseShowingEditor())
                {
                    var value = view.GetRowCellValue(e.RowIndex, column);
                    view.SetRowCellValue(e.RowIndex, column, !(value is bool b && b));
                }
                return;
            }
            if (view.OptionsBehavior.EditorShowMode == EditorShowMode.Click || view.OptionsBehavior.EditorShowMode == EditorShowMode.MouseDown
                || view.OptionsBehavior.EditorShowMode == EditorShowMode.MouseUp)
                ShowEditor();
        }

        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            MainView?.RaiseKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.F2)
            {
                ShowEditor();
                e.Handled = true;
            }
        }

        private void OnGridKeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_editor != null || char.IsControl(e.KeyChar)) return;
            ShowEditor();
            if (m_editor is TextEdit)
            {
                m_editor.EditValue = e.KeyChar.ToString();
                e.Handled = true;
            }
        }

        private void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            MainView?.RaiseMouseUp(e);
            if (e.Button != MouseButtons.Right || !(View is GridView view)) return;
            var menu = view.RaisePopupMenuShowing(e.Location);
            menu?.ShowPopup(m_grid, e.Location);
        }

        /// <summary>What lies at a point of the control.</summary>
        internal GridHitInfo CalcHitInfo(ColumnView view, Point point)
        {
            var info = new GridHitInfo { HitPoint = point };
            if (view != m_mainView) return info;
            var hit = m_grid.HitTest(point.X, point.Y);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell:
                    info.HitTest = GridHitTest.RowCell;
                    info.RowHandle = hit.RowIndex;
                    info.Column = hit.ColumnIndex < m_columns.Count ? m_columns[hit.ColumnIndex] : null;
                    break;
                case DataGridViewHitTestType.ColumnHeader:
                    info.Column = hit.ColumnIndex < m_columns.Count ? m_columns[hit.ColumnIndex] : null;
                    bool inBand = view is BandedGridView bv && bv.OptionsView.ShowBands && bv.Bands.Count > 0 && point.Y < m_grid.ColumnHeadersHeight / 2;
                    info.HitTest = inBand ? GridHitTest.Band : GridHitTest.Column;
                    if (info.Column is BandedGridColumn bc) info.Band = bc.OwnerBand;
                    break;
                case DataGridViewHitTestType.RowHeader:
                    info.HitTest = GridHitTest.RowIndicator;
                    info.RowHandle = hit.RowIndex;
                    break;
                default:
                    info.HitTest = m_grid.ClientRectangle.Contains(point) ? GridHitTest.EmptyRow : GridHitTest.None;
                    break;
            }
            return info;
        }

        // ---- editing ----

        /// <summary>Opens the editor of the focused cell, unless the column is read-only or ShowingEditor cancels it.</summary>
        internal void ShowEditor()
        {
            if (m_editor != null || !(View is GridView view) || m_grid.CurrentCell == null) return;
            int row = m_grid.CurrentCell.RowIndex, index = m_grid.CurrentCell.ColumnIndex;
            if (index >= m_columns.Count || m_grid.Columns[index] is DataGridViewCheckBoxColumn) return;
            var column = m_columns[index];
            if (!view.CanEdit(column) || !view.RaiseShowingEditor()) return;
            view.ActivateEditorInternal(CellInfo(view, row, index));
        }

        /// <summary>The shown cell at a row and column, with the cells it is merged with.</summary>
        private GridCellInfo CellInfo(GridView view, int row, int index)
        {
            var column = m_columns[index];
            var columnInfo = new GridColumnInfoArgs(column, m_grid.GetCellDisplayRectangle(index, -1, false));
            Func<int, GridCellInfo> make = r => new GridCellInfo(columnInfo, r, m_grid.GetCellDisplayRectangle(index, r, false)) { CellValue = view.GetRowCellValue(r, column) };
            int first = row, last = row;
            while (first > 0 && view.MergesWithPrevious(first, column)) first--;
            while (last + 1 < view.RowCount && view.MergesWithPrevious(last + 1, column)) last++;
            if (first == last) return make(row);
            var merged = new GridMergedCellInfo();
            for (int r = first; r <= last; r++)
            {
                var cell = make(r);
                cell.MergedCell = merged;
                merged.MergedCells.Add(cell);
            }
            return merged.MergedCells[row - first];
        }

        /// <summary>Opens an editor made from the settings at the bounds, with the value.</summary>
        internal void OpenEditor(GridView view, RepositoryItem repository, UpdateEditorInfoArgs args)
        {
            if (m_editor != null || view != m_mainView) return;
            var editor = repository.CreateEditor();
            editor.EditValue = args.EditValue;
            editor.Bounds = args.Bounds;
            if (args.MakeReadOnly) editor.ReadOnly = true;
            if (args.Appearance != null && !args.Appearance.BackColor.IsEmpty) editor.BackColor = args.Appearance.BackColor;
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { CloseEditor(); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { HideEditor(); e.Handled = true; }
            };
            editor.Leave += (s, e) => CloseEditor();
            m_editor = editor;
            m_grid.Controls.Add(editor);
            editor.Focus();
            if (editor.Controls.Count > 0) editor.Controls[0].Focus();
            view.RaiseShownEditor();
        }

        /// <summary>Closes the editor without taking its value.</summary>
        internal void HideEditor()
        {
            if (m_editor == null) return;
            var editor = m_editor;
            m_editor = null;
            m_grid.Controls.Remove(editor);
            editor.Dispose();
            (View as GridView)?.EditorClosed();
            View?.RaiseHiddenEditor();
            m_grid.Focus();
        }

        /// <summary>Takes the editor's value into its cell; false when it does not pass validation.</summary>
        internal bool PostEditor()
        {
            return m_editor == null || !(View is GridView view) || view.PostEditorInternal();
        }

        /// <summary>Marks the open editor's value as refused, with the reason where one is to be shown.</summary>
        internal void MarkEditorInvalid(string errorText)
        {
            if (m_editor == null) return;
            m_editor.BackColor = Color.MistyRose;
            if (!string.IsNullOrEmpty(errorText)) new ToolTip().Show(errorText, m_editor, 0, m_editor.Height, 3000);
        }

        private void CloseEditor()
        {
            if (m_editor != null && PostEditor()) HideEditor();
        }

        // ---- layout figures ----

        internal GridViewRects GetViewRects(GridView view)
        {
            var rects = new GridViewRects { Client = ClientRectangle };
            int header = m_grid.ColumnHeadersVisible ? m_grid.ColumnHeadersHeight : 0;
            bool bands = view is BandedGridView bv && bv.OptionsView.ShowBands && bv.Bands.Count > 0;
            rects.BandPanel = bands ? new Rectangle(0, 0, m_grid.Width, header / 2) : new Rectangle(0, 0, m_grid.Width, 0);
            rects.ColumnPanel = new Rectangle(0, rects.BandPanel.Bottom, m_grid.Width, header - rects.BandPanel.Height);
            rects.Rows = new Rectangle(0, header, m_grid.Width, Math.Max(0, m_grid.Height - header));
            return rects;
        }

        internal IEnumerable<GridColumnInfoArgs> GetColumnInfos(GridView view)
        {
            if (view != m_mainView) yield break;
            for (int i = 0; i < m_columns.Count; i++)
            {
                var r = m_grid.GetCellDisplayRectangle(i, -1, false);
                if (r.Width > 0) yield return new GridColumnInfoArgs(m_columns[i], r);
            }
        }

        // ---- dragging columns and bands in from a customization form ----

        private GridDragManager DragManager
        {
            get { return ((View as GridView)?.Handler as GridHandler)?.DragManager; }
        }

        private void OnGridDragOver(object sender, DragEventArgs e)
        {
            var manager = DragManager;
            var point = m_grid.PointToClient(new Point(e.X, e.Y));
            e.Effect = DragDropEffects.None;
            if (manager == null) return;
            if (e.Data.GetData(typeof(BandedGridColumn)) is GridColumn column || (column = e.Data.GetData(typeof(GridColumn)) as GridColumn) != null)
            {
                if (manager.DragColumn(column, point, !column.Visible).Valid) e.Effect = DragDropEffects.Move;
            }
            else if (e.Data.GetData(typeof(GridBand)) is GridBand band && manager is BandedGridDragManager banded)
            {
                if (banded.DragBand(band, point).Valid) e.Effect = DragDropEffects.Move;
            }
        }

        private void OnGridDragDrop(object sender, DragEventArgs e)
        {
            var manager = DragManager;
            if (manager == null) return;
            if (e.Data.GetData(typeof(BandedGridColumn)) is GridColumn column || (column = e.Data.GetData(typeof(GridColumn)) as GridColumn) != null)
                manager.DropColumn(column);
            else if (e.Data.GetData(typeof(GridBand)) is GridBand band && manager is BandedGridDragManager banded)
                banded.DropBand(band);
        }

        /// <summary>Lets the control (and controls made from it) see the grid's key messages first.</summary>
        private bool PreviewKey(ref Message m)
        {
            return ProcessKeyEventArgs(ref m);
        }

        /// <summary>A data grid that paints without flicker and passes its key messages to its grid control first.</summary>
        private class ViewGrid : DataGridView
        {
            public ViewGrid()
            {
                DoubleBuffered = true;
            }

            protected override bool ProcessKeyEventArgs(ref Message m)
            {
                if (Parent is GridControl owner && owner.PreviewKey(ref m)) return true;
                return base.ProcessKeyEventArgs(ref m);
            }
        }
    }
}
