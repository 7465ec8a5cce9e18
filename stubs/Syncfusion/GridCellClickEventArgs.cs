// Stand-in for the Syncfusion Windows Forms grid: GridCellClickEventArgs (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Tells that a cell was clicked; a handler can cancel what the click would do.
    /// </summary>
    public class GridCellClickEventArgs : CancelEventArgs
    {
        public GridCellClickEventArgs(int rowIndex, int colIndex, MouseEventArgs mouseEventArgs)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
            MouseEventArgs = mouseEventArgs;
        }

        public int RowIndex { get; private set; }

        public int ColIndex { get; private set; }

        public MouseEventArgs MouseEventArgs { get; private set; }
    }
}
