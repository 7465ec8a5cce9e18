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
            var appearance = new AppearanceObject();
            appearance.Assign(Appearance.Row);
            RowStyle?.Invoke(this, new RowStyleEventArgs(rowHandle, appearance));
            return appearance;
        }

        internal AppearanceObject GetCellAppearance(int rowHandle, GridColumn column, AppearanceObject rowAppearance)
        {
            var appearance = new AppearanceObject();
            appearance.Assign(rowAppearance);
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
            CellMerge?.Invoke(this, e);
            return e.Merge;
        }

        /// <summary>Raises PopupMenuShowing for a point; the menu to show, or null.</summary>
        internal GridViewMenu RaisePopupMenuShowing(Point point)
        {
            var hit = CalcHitInfo(point);
            var type = hit.InColumnPanel ? GridMenuType.Column : hit.InRow ? GridMenuType.Row : GridMenuType.User;
            var e = new PopupMenuShowingEventArgs(type, new GridViewMenu(this), hit, point);
            PopupMenuShowing?.Invoke(this, e);
            return e.Allow && e.Menu != null && e.Menu.Items.Count > 0 ? e.Menu : null;
        }
    }
}
