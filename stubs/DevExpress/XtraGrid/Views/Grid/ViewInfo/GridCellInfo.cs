// Stands in for DevExpress: a shown cell: its row, column, bounds, value, appearance and editor.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridCellInfo
    {
        public GridCellInfo(GridColumnInfoArgs columnInfo, int rowHandle, Rectangle bounds)
        {
            ColumnInfo = columnInfo;
            RowHandle = rowHandle;
            Bounds = bounds;
            CellValueRect = bounds;
            Appearance = new AppearanceObject();
            ViewInfo = new BaseEditViewInfo();
        }

        public GridColumnInfoArgs ColumnInfo { get; private set; }

        public GridColumn Column
        {
            get { return ColumnInfo.Column; }
        }

        public int RowHandle { get; private set; }

        public Rectangle Bounds { get; set; }

        public Rectangle CellValueRect { get; set; }

        public object CellValue { get; set; }

        public AppearanceObject Appearance { get; set; }

        public RepositoryItem Editor { get; set; }

        public BaseEditViewInfo ViewInfo { get; set; }

        /// <summary>The merged cells this one is part of, or null.</summary>
        public GridMergedCellInfo MergedCell { get; set; }
    }
}
