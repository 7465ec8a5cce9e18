// Stand-in for the Syncfusion Windows Forms grid: GridCurrentCellDeactivatedEventArgs (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Tells which cell stopped being the current cell.
    /// </summary>
    public class GridCurrentCellDeactivatedEventArgs : EventArgs
    {
        public GridCurrentCellDeactivatedEventArgs(int rowIndex, int colIndex)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
        }

        public int RowIndex { get; private set; }

        public int ColIndex { get; private set; }
    }
}
