// Stands in for DevExpress: a grid view: rows and columns with row and cell styles, merged cells, a context menu and a
// customization form that shows the hidden columns.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
        public GridView()
        {
        }

        public GridView(GridControl grid) : base(grid)
        {
        }

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public int DetailHeight { get; set; }

        public int FixedLineWidth { get; set; }

        public int RowHeight { get; set; } = -1;

        /// <summary>The column that takes the room left over.</summary>
        public GridColumn AutoFillColumn { get; set; }

        /// <summary>The customization form while it is shown.</summary>
        public CustomizationForm CustomizationForm { get; private set; }

        public event RowStyleEventHandler RowStyle;

        public event RowCellStyleEventHandler RowCellStyle;

        public event CustomRowCellEditEventHandler CustomRowCellEdit;

        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;

        public event CellMergeEventHandler CellMerge;

        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public event EventHandler ShowCustomizationForm;

        public event EventHandler HideCustomizationForm;

        public event CustomColumnSortEventHandler CustomColumnGroup;

        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;

        /// <summary>The cell whose editor is open.</summary>
        protected GridCellInfo fEditingCell;

        private BaseViewHandler m_handler;
        private GridViewInfo m_viewInfo;

        /// <summary>The layout of the shown view.</summary>
        public GridViewInfo ViewInfo
        {
            get { return ViewInfoCore; }
        }

        internal virtual GridViewInfo ViewInfoCore
        {
            get { return m_viewInfo ?? (m_viewInfo = CreateViewInfo()); }
        }

        internal virtual GridViewInfo CreateViewInfo()
        {
            return new GridViewInfo(this);
        }

        internal BaseViewHandler Handler
        {
            get { return m_handler ?? (m_handler = CreateHandler()); }
        }

        protected virtual BaseViewHandler CreateHandler()
        {
            return new GridHandler(this);
        }

        // ---- editing ----

        internal void ActivateEditorInternal(GridCellInfo cell)
        {
            ActivateEditor(cell);
        }

        /// <summary>Opens the editor of a cell.</summary>
        protected virtual void ActivateEditor(GridCellInfo cell)
        {
            if (cell == null) return;
            fEditingCell = cell;
            var editor = RequestCellEditor(cell);
            ViewInfo.UpdateCellAppearance(cell);
            ViewInfo.RequestCellEditViewInfo(cell);
            UpdateEditor(editor, new UpdateEditorInfoArgs(GetColumnReadOnly(cell.Column), cell.CellValueRect, cell.Appearance, cell.CellValue, ElementsLookAndFeel, cell.ViewInfo.ErrorIconText, cell.ViewInfo.ErrorIcon));
        }

        /// <summary>The editor of a cell: the column's, a CustomRowCellEdit handler's, else a text editor.</summary>
        protected RepositoryItem RequestCellEditor(GridCellInfo cell)
        {
            // This stub falls back to a plain text editor when neither the column nor a handler
            // supplies one. DevExpress instead picks a default editor from the column's data type,
            // such as a check editor for bool values.
            cell.Editor = GetCellEditor(cell.RowHandle, cell.Column, true) ?? new RepositoryItemTextEdit();
            return cell.Editor;
        }

        /// <summary>Opens an editor where the arguments say.</summary>
        protected void UpdateEditor(RepositoryItem editor, UpdateEditorInfoArgs args)
        {
            GridControl?.OpenEditor(this, editor, args);
        }

        protected AppearanceObject GetEditorAppearance()
        {
            var appearance = new AppearanceObject();
            appearance.Assign(Appearance.FocusedCell);
            return appearance;
        }

        protected bool GetColumnReadOnly(GridColumn column)
        {
            return !CanEdit(column);
        }

        /// <summary>The value in the open editor.</summary>
        protected object EditingValue
        {
            get { return ActiveEditor?.EditValue; }
        }

        /// <summary>The editor's value as the column takes it.</summary>
        protected object ExtractEditingValue(GridColumn column, object value)
        {
            return value is string s && s.Length == 0 && column.UnboundType != DevExpress.Data.UnboundColumnType.String ? null : value;
        }

        internal bool PostEditorInternal()
        {
            return PostEditor(true);
        }

        /// <summary>Takes the open editor's value into its cell once it passes ValidatingEditor.</summary>
        protected virtual bool PostEditor(bool causeValidation)
        {
            if (!IsEditing || fEditingCell == null) return true;
            var e = new BaseContainerValidateEditorEventArgs(EditingValue);
            if (!causeValidation || RaiseValidatingEditor(e))
            {
                try
                {
                    SetRowCellValue(fEditingCell.RowHandle, fEditingCell.Column, ExtractEditingValue(fEditingCell.Column, e.Value));
                    return true;
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is OverflowException || ex is NotSupportedException)
                {
                    e.ErrorText = ex.Message;
                }
            }
            var invalid = new InvalidValueExceptionEventArgs(e.ErrorText ?? "Invalid value", e.Value);
            RaiseInvalidValue(invalid);
            if (invalid.ExceptionMode == ExceptionMode.Ignore) return true;
            GridControl?.MarkEditorInvalid(invalid.ExceptionMode == ExceptionMode.DisplayError ? invalid.ErrorText : null);
            return false;
        }

        internal void EditorClosed()
        {
            fEditingCell = null;
        }

        /// <summary>Lets a CustomDrawColumnHeader handler draw a header; true when it did.</summary>
        internal bool RaiseCustomDrawColumnHeader(ColumnHeaderCustomDrawEventArgs e)
        {
            if (CustomDrawColumnHeader == null) return false;
            CustomDrawColumnHeader(this, e);
            return e.Handled;
        }

        /// <summary>What lies at a point of the grid control.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            return GridControl != null ? GridControl.CalcHitInfo(this, point) : new GridHitInfo { HitPoint = point };
        }

        public GridHitInfo CalcHitInfo(int x, int y)
        {
            return CalcHitInfo(new Point(x, y));
        }

        /// <summary>Shows the form that lists the hidden columns.</summary>
        public void ShowCustomization()
        {
            if (CustomizationForm == null)
            {
                CustomizationForm = CreateCustomizationForm();
                CustomizationForm.FormClosed += (s, e) =>
                {
                    CustomizationForm = null;
                    HideCustomizationForm?.Invoke(this, EventArgs.Empty);
                };
            }
            CustomizationForm.Show(GridControl?.FindForm());
            ShowCustomizationForm?.Invoke(this, EventArgs.Empty);
        }

        public void HideCustomization()
        {
            CustomizationForm?.Close();
        }

        public void DestroyCustomization()
        {
            if (CustomizationForm == null) return;
            var form = CustomizationForm;
            CustomizationForm = null;
            form.Dispose();
        }

        protected virtual CustomizationForm CreateCustomizationForm()
        {
            return new CustomizationForm(this);
        }

        internal AppearanceObject GetRowAppearance(int rowHandle)
        {
            // Only Appearance.Row is used here. Unlike DevExpress, this stub does not apply
            // EvenRow, OddRow, FocusedRow or SelectedRow to the row before RowStyle runs.
            var appearance = new AppearanceObject();
            appearance.Assign(Appearance.Row);
            RowStyle?.Invoke(this, new RowStyleEventArgs(rowHandle, appearance));
            return appearance;
        }

        internal AppearanceObject GetCellAppearance(int rowHandle, GridColumn column, AppearanceObject rowAppearance)
        {
            var appearance = new AppearanceObject();
            appearance.Assign(rowAppearance);
            // Only the column's back color, fore color and horizontal alignment override the row
            // here. DevExpress also merges the rest of AppearanceCell, such as its font.
            if (!column.AppearanceCell.BackColor.IsEmpty) appearance.BackColor = column.AppearanceCell.BackColor;
            if (!column.AppearanceCell.ForeColor.IsEmpty) appearance.ForeColor = column.AppearanceCell.ForeColor;
            if (column.AppearanceCell.TextOptions.HAlignment != HorzAlignment.Default) appearance.TextOptions.HAlignment = column.AppearanceCell.TextOptions.HAlignment;
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(rowHandle, column, GetRowCellValue(rowHandle, column), appearance));
            return appearance;
        }

        /// <summary>The editor of a cell: the column's, or the one a CustomRowCellEdit handler gives.</summary>
        internal DevExpress.XtraEditors.Repository.RepositoryItem GetCellEditor(int rowHandle, GridColumn column, bool forEditing)
        {
            var e = new CustomRowCellEditEventArgs(rowHandle, column, column.ColumnEdit);
            CustomRowCellEdit?.Invoke(this, e);
            if (forEditing) CustomRowCellEditForEditing?.Invoke(this, e);
            return e.RepositoryItem;
        }

        /// <summary>Whether a cell is shown as one with the cell above it.</summary>
        internal bool MergesWithPrevious(int rowHandle, GridColumn column)
        {
            if (!OptionsView.AllowCellMerge || rowHandle <= 0) return false;
            var e = new CellMergeEventArgs(rowHandle - 1, rowHandle, column, GetRowCellValue(rowHandle - 1, column), GetRowCellValue(rowHandle, column));
            // Handled is not read here, so a handler's Merge value always counts. DevExpress keeps
            // its own merge decision unless the handler sets Handled to true.
            CellMerge?.Invoke(this, e);
            return e.Merge;
        }

        /// <summary>Raises PopupMenuShowing for a point; the menu to show, or null.</summary>
        internal GridViewMenu RaisePopupMenuShowing(Point point)
        {
            var hit = CalcHitInfo(point);
            // This stub only chooses Column, Row or User. DevExpress also reports Group for group
            // rows and Summary for summary footers.
            var type = hit.InColumnPanel ? GridMenuType.Column : hit.InRow ? GridMenuType.Row : GridMenuType.User;
            var e = new PopupMenuShowingEventArgs(type, new GridViewMenu(this), hit, point);
            PopupMenuShowing?.Invoke(this, e);
            return e.Allow && e.Menu != null && e.Menu.Items.Count > 0 ? e.Menu : null;
        }
    }
}
