// Stand-in for the Syncfusion Windows Forms grid: GridSortColumnHeaderCellModel (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A column header that shows the sort direction held in its style's Tag (a ListSortDirection).
    /// </summary>
    [Serializable]
    public class GridSortColumnHeaderCellModel : GridCellModelBase
    {
        public GridSortColumnHeaderCellModel(GridModel grid)
            : base(grid)
        {
        }

        public override GridCellRendererBase CreateRenderer(GridControlBase control)
        {
            return new GridSortColumnHeaderCellRenderer(control, this);
        }
    }
}
