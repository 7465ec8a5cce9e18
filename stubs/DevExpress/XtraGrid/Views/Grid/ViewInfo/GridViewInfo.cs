// Stands in for DevExpress: the layout of a shown grid view: its areas and cells, read from the grid control.
using System.Drawing;
using System.Linq;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewInfo : BaseViewInfo
    {
        public GridViewInfo(GridView view) : base(view)
        {
        }

        public new GridView View
        {
            get { return (GridView)base.View; }
        }

        public GridViewRects ViewRects
        {
            get { return View.GridControl != null ? View.GridControl.GetViewRects(View) : new GridViewRects(); }
        }

        /// <summary>The shown column headers, left to right.</summary>
        public GridColumnInfoArgsCollection ColumnsInfo
        {
            get
            {
                var infos = new GridColumnInfoArgsCollection();
                if (View.GridControl != null)
                    foreach (var info in View.GridControl.GetColumnInfos(View)) infos.Add(info);
                return infos;
            }
        }

        /// <summary>Takes the cell's appearance from the view's row and cell styles.</summary>
        public void UpdateCellAppearance(GridCellInfo cell)
        {
            cell.Appearance = View.GetCellAppearance(cell.RowHandle, cell.Column, View.GetRowAppearance(cell.RowHandle));
        }

        /// <summary>Fills in what the cell's editor shows.</summary>
        public void RequestCellEditViewInfo(GridCellInfo cell)
        {
            cell.ViewInfo.EditValue = cell.CellValue;
        }

        /// <summary>The part of a cell not covered by fixed columns (none are fixed here).</summary>
        public Rectangle UpdateFixedRange(Rectangle rect, GridColumnInfoArgs columnInfo)
        {
            return rect;
        }
    }
}
