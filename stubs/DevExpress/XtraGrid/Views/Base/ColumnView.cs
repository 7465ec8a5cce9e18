// Stands in for DevExpress: a view that shows its data source's rows in columns: it filters and sorts the rows, reads and
// writes cell values and keeps the focused row and column and the selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnView : BaseView
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;

        private readonly List<object> m_source = new List<object>();
        private readonly List<int> m_shown = new List<int>();
        private readonly Dictionary<Tuple<object, GridColumn>, object> m_unbound = new Dictionary<Tuple<object, GridColumn>, object>();
        private readonly HashSet<int> m_selectedRows = new HashSet<int>();
        private readonly List<GridCell> m_selectedCells = new List<GridCell>();
        private object m_dataSource;
        private ViewFilter m_activeFilter;
        private bool m_activeFilterEnabled = true;
        private int m_focusedRowHandle = InvalidRowHandle;
        private GridColumn m_focusedColumn;
        private int m_lastRowCount;
        private bool m_populating;

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
            OptionsBehavior = new ColumnViewOptionsBehavior();
            OptionsView = new ColumnViewOptionsView();
            OptionsCustomization = new ColumnViewOptionsCustomization();
            OptionsSelection = new ColumnViewOptionsSelection();
            OptionsFind = new ColumnViewOptionsFind();
        }

        public ColumnView(GridControl grid) : this()
        {
            if (grid != null) GridControl = grid;
        }

        public GridColumnCollection Columns { get; private set; }

        public GridColumnSortInfoCollection SortInfo { get; private set; }

        public ColumnViewOptionsBehavior OptionsBehavior { get; private set; }

        public ColumnViewOptionsView OptionsView { get; private set; }

        public ColumnViewOptionsCustomization OptionsCustomization { get; private set; }

        public ColumnViewOptionsSelection OptionsSelection { get; private set; }

        public ColumnViewOptionsFind OptionsFind { get; private set; }

        /// <summary>The shown columns, in order.</summary>
        public GridColumnReadOnlyCollection VisibleColumns
        {
            get { return new GridColumnReadOnlyCollection(Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList()); }
        }

        public GridColumnReadOnlyCollection SortedColumns
        {
            get { return new GridColumnReadOnlyCollection(SortInfo.Select(s => s.Column).ToList()); }
        }

        public int GroupCount
        {
            get { return SortInfo.GroupCount; }
        }

        /// <summary>The rows: the view's own data source, else its grid control's.</summary>
        public object DataSource
        {
            get { return m_dataSource ?? GridControl?.DataSource; }
            set { m_dataSource = value; DataChanged(); }
        }

        public event CellValueChangedEventHandler CellValueChanged;

        public event CellValueChangedEventHandler CellValueChanging;

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event FocusedColumnChangedEventHandler FocusedColumnChanged;

        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;

        public event SelectionChangedEventHandler SelectionChanged;

        public event RowFilterEventHandler CustomRowFilter;

        public event SubstituteFilterEventHandler SubstituteFilter;

        public event CustomColumnSortEventHandler CustomColumnSort;

        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        public event CancelEventHandler ShowingEditor;

        public event EventHandler ShownEditor;

        public event EventHandler HiddenEditor;

        public event InvalidValueExceptionEventHandler InvalidValueException;

        public event EventHandler RowCountChanged;

        /// <summary>Raised when a column moves (while not held back).</summary>
        public event EventHandler ColumnPositionChanged;

        private int m_columnPositionLock;

        private void LockRaiseColumnPositionChanged()
        {
            m_columnPositionLock++;
        }

        private void UnlockRaiseColumnPositionChanged()
        {
            if (m_columnPositionLock > 0) m_columnPositionLock--;
        }

        private void RaiseColumnPositionChanged(GridColumn column)
        {
            if (m_columnPositionLock == 0) ColumnPositionChanged?.Invoke(column, EventArgs.Empty);
        }

        public event EventHandler ColumnFilterChanged;

        // ---- filter ----

        public ViewFilter ActiveFilter
        {
            get { return m_activeFilter ?? (m_activeFilter = new ViewFilter(string.Empty)); }
        }

        public CriteriaOperator ActiveFilterCriteria
        {
            get { return ActiveFilter.Criteria; }
            set { ActiveFilterString = value?.ToString(); }
        }

        /// <summary>The filter as text, e.g. "[Level] In ('Info', 'Warn')".</summary>
        public string ActiveFilterString
        {
            get { return ActiveFilter.Expression; }
            set
            {
                var filter = new ViewFilter(value);
                var e = new SubstituteFilterEventArgs(filter.Criteria);
                SubstituteFilter?.Invoke(this, e);
                m_activeFilter = e.Filter == filter.Criteria ? filter : new ViewFilter(e.Filter?.ToString());
                DataChanged();
                ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ActiveFilterEnabled
        {
            get { return m_activeFilterEnabled; }
            set { m_activeFilterEnabled = value; DataChanged(); }
        }

        public void ClearColumnsFilter()
        {
            ActiveFilterString = string.Empty;
        }

        // ---- rows ----

        /// <summary>The number of rows shown (after the filter).</summary>
        public int RowCount
        {
            get { return m_shown.Count; }
        }

        /// <summary>
        /// Same as RowCount here, because this view never makes group rows; in DevExpress, RowCount
        /// also counts group rows and DataRowCount counts only data rows.
        /// </summary>
        public int DataRowCount
        {
            get { return m_shown.Count; }
        }

        public bool IsValidRowHandle(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < m_shown.Count;
        }

        public bool IsDataRow(int rowHandle)
        {
            return IsValidRowHandle(rowHandle);
        }

        /// <summary>
        /// This is always false because this view never makes group rows, even when GroupCount is
        /// above zero. DevExpress groups rows by the first GroupCount sorted columns, gives those
        /// group rows negative handles and returns true for them.
        /// </summary>
        public bool IsGroupRow(int rowHandle)
        {
            return false;
        }

        public object GetRow(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? m_source[m_shown[rowHandle]] : null;
        }

        /// <summary>The handle of the shown row that is the given row object, or InvalidRowHandle.</summary>
        public int FindRow(object row)
        {
            for (int handle = 0; handle < m_shown.Count; handle++)
                if (Equals(m_source[m_shown[handle]], row)) return handle;
            return InvalidRowHandle;
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        public int GetDataSourceRowIndex(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? m_shown[rowHandle] : -1;
        }

        public int GetRowHandle(int dataSourceRowIndex)
        {
            int handle = m_shown.IndexOf(dataSourceRowIndex);
            return handle >= 0 ? handle : InvalidRowHandle;
        }

        public int GetVisibleIndex(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? rowHandle : -1;
        }

        /// <summary>The rows a group row holds; the view shows no group rows, so a data row holds none.</summary>
        public int GetChildRowCount(int rowHandle)
        {
            return 0;
        }

        public int GetChildRowHandle(int rowHandle, int childIndex)
        {
            return InvalidRowHandle;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            return row == null || column == null ? null : GetFieldValue(row, column);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var column = Columns.ColumnByFieldName(fieldName);
            var row = GetRow(rowHandle);
            if (row == null) return null;
            return column != null ? GetFieldValue(row, column) : TypeDescriptor.GetProperties(row)[fieldName]?.GetValue(row);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return GetDisplayText(rowHandle, column, GetRowCellValue(rowHandle, column));
        }

        /// <summary>Writes a cell's value into its row and raises CellValueChanging and CellValueChanged.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return;
            // DevExpress raises CellValueChanging only while an in-place editor changes a value,
            // not from SetRowCellValue. This stub also raises it here, with the value about to be
            // written.
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            SetFieldValue(row, column, value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, GetFieldValue(row, column)));
            GridControl?.RefreshRow(this, rowHandle);
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName), value);
        }

        public void SetFocusedRowCellValue(GridColumn column, object value)
        {
            SetRowCellValue(FocusedRowHandle, column, value);
        }

        public object GetFocusedRowCellValue(GridColumn column)
        {
            return GetRowCellValue(FocusedRowHandle, column);
        }

        public void RefreshRow(int rowHandle)
        {
            GridControl?.RefreshRow(this, rowHandle);
        }

        public void RefreshRowCell(int rowHandle, GridColumn column)
        {
            GridControl?.RefreshRow(this, rowHandle);
        }

        public void DeleteRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            var list = SourceList();
            if (list != null && !list.IsReadOnly && !list.IsFixedSize) list.RemoveAt(m_shown[rowHandle]);
            DataChanged();
        }

        /// <summary>Makes a column for every field of the data source's rows.</summary>
        public void PopulateColumns()
        {
            PopulateColumns(DataSource);
        }

        public void PopulateColumns(object dataSource)
        {
            var properties = ItemProperties(dataSource);
            if (properties == null) return;
            BeginUpdate();
            Columns.Clear();
            int index = 0;
            foreach (PropertyDescriptor p in properties)
            {
                if (!p.IsBrowsable) continue;
                var column = CreateColumn();
                column.FieldName = p.Name;
                column.Caption = p.DisplayName;
                column.VisibleIndex = index++;
                Columns.Add(column);
            }
            EndUpdate();
        }

        /// <summary>Makes a column of the kind the view holds.</summary>
        public virtual GridColumn CreateColumn()
        {
            return new GridColumn();
        }

        internal void ColumnMoved(GridColumn column)
        {
            RaiseColumnPositionChanged(column);
        }

        // ---- focus ----

        public int FocusedRowHandle
        {
            get { return m_focusedRowHandle; }
            set
            {
                if (value != InvalidRowHandle && !IsValidRowHandle(value)) value = m_shown.Count > 0 ? Math.Max(0, Math.Min(value, m_shown.Count - 1)) : InvalidRowHandle;
                if (m_focusedRowHandle == value) return;
                int previous = m_focusedRowHandle;
                m_focusedRowHandle = value;
                GridControl?.ShowFocus(this);
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, value));
                FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(value, GetRow(value)));
            }
        }

        public GridColumn FocusedColumn
        {
            get { return m_focusedColumn; }
            set
            {
                if (m_focusedColumn == value) return;
                var previous = m_focusedColumn;
                m_focusedColumn = value;
                GridControl?.ShowFocus(this);
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(previous, value));
            }
        }

        public object FocusedValue
        {
            get { return GetRowCellValue(FocusedRowHandle, FocusedColumn); }
        }

        public void MoveFirst()
        {
            FocusedRowHandle = m_shown.Count > 0 ? 0 : InvalidRowHandle;
        }

        public void MoveLast()
        {
            FocusedRowHandle = m_shown.Count > 0 ? m_shown.Count - 1 : InvalidRowHandle;
        }

        public void MoveNext()
        {
            if (FocusedRowHandle + 1 < m_shown.Count) FocusedRowHandle++;
        }

        public void MovePrev()
        {
            if (FocusedRowHandle > 0) FocusedRowHandle--;
        }

        // ---- selection ----

        public int[] GetSelectedRows()
        {
            if (m_selectedRows.Count == 0 && m_selectedCells.Count == 0)
                return IsValidRowHandle(FocusedRowHandle) ? new[] { FocusedRowHandle } : new int[0];
            return m_selectedRows.Union(m_selectedCells.Select(c => c.RowHandle)).Where(IsValidRowHandle).OrderBy(h => h).ToArray();
        }

        public GridCell[] GetSelectedCells()
        {
            if (m_selectedCells.Count > 0) return m_selectedCells.ToArray();
            var columns = VisibleColumns;
            return GetSelectedRows().SelectMany(h => columns.Select(c => new GridCell(h, c))).ToArray();
        }

        public bool IsRowSelected(int rowHandle)
        {
            return GetSelectedRows().Contains(rowHandle);
        }

        public bool IsCellSelected(int rowHandle, GridColumn column)
        {
            return m_selectedCells.Any(c => c.RowHandle == rowHandle && c.Column == column) || m_selectedRows.Contains(rowHandle)
                || (m_selectedCells.Count == 0 && m_selectedRows.Count == 0 && rowHandle == FocusedRowHandle && column == FocusedColumn);
        }

        public int SelectedRowsCount
        {
            get { return GetSelectedRows().Length; }
        }

        public void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle) || !m_selectedRows.Add(rowHandle)) return;
            GridControl?.ShowSelection(this);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Add, rowHandle));
        }

        public void SelectCell(int rowHandle, GridColumn column)
        {
            if (!IsValidRowHandle(rowHandle) || column == null || m_selectedCells.Any(c => c.RowHandle == rowHandle && c.Column == column)) return;
            m_selectedCells.Add(new GridCell(rowHandle, column));
            GridControl?.ShowSelection(this);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Add, rowHandle));
        }

        public void UnselectRow(int rowHandle)
        {
            if (!m_selectedRows.Remove(rowHandle)) return;
            GridControl?.ShowSelection(this);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Remove, rowHandle));
        }

        public void SelectAll()
        {
            for (int i = 0; i < m_shown.Count; i++) m_selectedRows.Add(i);
            GridControl?.ShowSelection(this);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, InvalidRowHandle));
        }

        public void ClearSelection()
        {
            m_selectedRows.Clear();
            m_selectedCells.Clear();
            GridControl?.ShowSelection(this);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, InvalidRowHandle));
        }

        /// <summary>Takes the selection the user made in the grid control.</summary>
        internal void TakeSelection(IEnumerable<int> rows, IEnumerable<GridCell> cells)
        {
            m_selectedRows.Clear();
            m_selectedRows.UnionWith(rows);
            m_selectedCells.Clear();
            m_selectedCells.AddRange(cells);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, InvalidRowHandle));
        }

        // ---- sort ----

        public void ClearSorting()
        {
            foreach (var column in Columns) column.SortOrder = ColumnSortOrder.None;
            SortInfo.Clear();
        }

        // ---- editing ----

        internal bool RaiseShowingEditor()
        {
            var e = new CancelEventArgs();
            ShowingEditor?.Invoke(this, e);
            return !e.Cancel;
        }

        internal void RaiseShownEditor()
        {
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseHiddenEditor()
        {
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseInvalidValue(InvalidValueExceptionEventArgs e)
        {
            InvalidValueException?.Invoke(this, e);
        }

        internal bool CanEdit(GridColumn column)
        {
            return OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && column != null && !column.ReadOnly;
        }

        // ---- values ----

        /// <summary>The text a cell's value is shown with.</summary>
        internal string GetDisplayText(int rowHandle, GridColumn column, object value, DevExpress.XtraEditors.Repository.RepositoryItem editor = null)
        {
            editor = editor ?? column.ColumnEdit;
            string text = editor != null && string.IsNullOrEmpty(column.DisplayFormat.FormatString) ? editor.GetDisplayText(value) : column.DisplayFormat.GetDisplayText(value);
            if (CustomColumnDisplayText == null) return text;
            var e = new CustomColumnDisplayTextEventArgs(column, value, text, GetDataSourceRowIndex(rowHandle));
            CustomColumnDisplayText(this, e);
            return e.DisplayText;
        }

        internal object GetFieldValue(object row, GridColumn column)
        {
            // Unbound values come only from what SetFieldValue stored for this row and column, and
            // are null until then. DevExpress gets them from the CustomUnboundColumnData event or
            // the column's UnboundExpression, and this method reads neither.
            if (column.UnboundType != UnboundColumnType.Bound || string.IsNullOrEmpty(column.FieldName))
                return m_unbound.TryGetValue(Tuple.Create(row, column), out var value) ? value : null;
            var property = RowProperty(row, column.FieldName);
            if (property == null) return m_unbound.TryGetValue(Tuple.Create(row, column), out var v) ? v : null;
            var result = property.GetValue(row);
            return result == DBNull.Value ? null : result;
        }

        internal void SetFieldValue(object row, GridColumn column, object value)
        {
            var property = column.UnboundType == UnboundColumnType.Bound && !string.IsNullOrEmpty(column.FieldName)
                ? RowProperty(row, column.FieldName) : null;
            if (property == null || property.IsReadOnly)
            {
                m_unbound[Tuple.Create(row, column)] = value;
                return;
            }
            property.SetValue(row, ConvertTo(value, property.PropertyType));
        }

        /// <summary>A row's field: as the data source describes its rows (a typed list's own properties), else the row's.</summary>
        private PropertyDescriptor RowProperty(object row, string fieldName)
        {
            return (DataSource is ITypedList ? ItemProperties(DataSource)[fieldName] : null) ?? TypeDescriptor.GetProperties(row)[fieldName];
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null || value == DBNull.Value) return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value)) return value;
            if (value is string s && s.Length == 0 && Nullable.GetUnderlyingType(type) != null) return null;
            if (target.IsEnum) return value is string e ? Enum.Parse(target, e) : Enum.ToObject(target, value);
            var converter = TypeDescriptor.GetConverter(target);
            if (value is string text && converter.CanConvertFrom(typeof(string))) return converter.ConvertFromString(null, CultureInfo.CurrentCulture, text);
            return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }

        // ---- data ----

        private IList SourceList()
        {
            var source = DataSource;
            if (source is IListSource listSource) return listSource.GetList();
            return source as IList;
        }

        private static PropertyDescriptorCollection ItemProperties(object dataSource)
        {
            if (dataSource is IListSource listSource) dataSource = listSource.GetList();
            if (dataSource is ITypedList typed) return typed.GetItemProperties(null);
            if (dataSource is IEnumerable e)
            {
                var type = dataSource.GetType();
                var itemType = type.IsArray ? type.GetElementType()
                    : type.GetInterfaces().Concat(new[] { type }).Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
                if (itemType != null && itemType != typeof(object)) return TypeDescriptor.GetProperties(itemType);
                var first = e.Cast<object>().FirstOrDefault();
                return first != null ? TypeDescriptor.GetProperties(first) : null;
            }
            return dataSource != null ? TypeDescriptor.GetProperties(dataSource) : null;
        }

        /// <summary>Reads the rows again, filters and sorts them, and keeps the focused row where it can.</summary>
        internal override void DataChanged()
        {
            if (IsUpdating) return;
            // A view without columns makes one for every field of the rows it is given.
            if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && DataSource != null && !m_populating)
            {
                m_populating = true;
                try { PopulateColumns(); }
                finally { m_populating = false; }
            }
            var focusedRow = GetRow(m_focusedRowHandle);
            m_source.Clear();
            var source = DataSource;
            if (source is IListSource listSource) source = listSource.GetList();
            if (source is IEnumerable rows && !(source is string)) m_source.AddRange(rows.Cast<object>());
            else if (source != null) m_source.Add(source);
            m_shown.Clear();
            var criteria = ActiveFilterEnabled ? ActiveFilter.Criteria : null;
            for (int i = 0; i < m_source.Count; i++)
            {
                bool visible = criteria == null || criteria.Fit(FieldReader(m_source[i]));
                if (CustomRowFilter != null)
                {
                    var e = new RowFilterEventArgs(i, visible);
                    CustomRowFilter(this, e);
                    if (e.Handled) visible = e.Visible;
                }
                if (visible) m_shown.Add(i);
            }
            if (SortInfo.Count > 0) m_shown.Sort(CompareRows);
            m_selectedRows.RemoveWhere(h => h >= m_shown.Count);
            m_selectedCells.RemoveAll(c => c.RowHandle >= m_shown.Count);
            int focus = focusedRow != null ? m_shown.FindIndex(i => ReferenceEquals(m_source[i], focusedRow)) : -1;
            if (focus < 0) focus = m_shown.Count == 0 ? InvalidRowHandle : Math.Max(0, Math.Min(m_focusedRowHandle, m_shown.Count - 1));
            base.DataChanged();
            FocusedRowHandle = focus;
            if (m_focusedColumn == null) FocusedColumn = VisibleColumns.FirstOrDefault();
            if (m_lastRowCount != m_shown.Count)
            {
                m_lastRowCount = m_shown.Count;
                RowCountChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private Func<string, object> FieldReader(object row)
        {
            return name =>
            {
                var column = Columns.ColumnByFieldName(name);
                var value = column != null ? GetFieldValue(row, column) : TypeDescriptor.GetProperties(row)[name]?.GetValue(row);
                return value is Enum || value == null || value is IConvertible ? value : value.ToString();
            };
        }

        private int CompareRows(int a, int b)
        {
            foreach (var info in SortInfo)
            {
                var column = info.Column;
                object va = GetFieldValue(m_source[a], column), vb = GetFieldValue(m_source[b], column);
                int result;
                var e = new CustomColumnSortEventArgs(column, va, vb, m_source[a], m_source[b], a, b, info.SortOrder);
                if (column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
                {
                    CustomColumnSort(this, e);
                    result = e.Handled ? e.Result : CriteriaOperator.Compare(va, vb);
                }
                else if (column.SortMode == ColumnSortMode.DisplayText)
                {
                    result = string.Compare(column.ColumnEdit?.GetDisplayText(va) ?? Convert.ToString(va), column.ColumnEdit?.GetDisplayText(vb) ?? Convert.ToString(vb), StringComparison.CurrentCultureIgnoreCase);
                }
                else
                {
                    result = CriteriaOperator.Compare(va, vb);
                }
                if (info.SortOrder == ColumnSortOrder.Descending) result = -result;
                if (result != 0) return result;
            }
            return a.CompareTo(b);
        }

        /// <summary>Sizes a column to the widest of its caption and its cells' texts.</summary>
        internal void BestFitColumn(GridColumn column)
        {
            using (var bitmap = new System.Drawing.Bitmap(1, 1))
            using (var g = System.Drawing.Graphics.FromImage(bitmap))
            {
                var font = column.AppearanceCell.Font;
                float width = g.MeasureString(column.Caption, font).Width;
                for (int i = 0; i < m_shown.Count; i++)
                    width = Math.Max(width, g.MeasureString(GetRowCellDisplayText(i, column), font).Width);
                column.Width = (int)width + 12;
            }
        }
    }
}
