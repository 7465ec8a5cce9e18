// Stand-in for the Syncfusion Windows Forms grid: GridCurrentCellMovingEventArgs (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.ComponentModel;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Tells that the current cell is about to move; a handler can cancel the move.
    /// </summary>
    public class GridCurrentCellMovingEventArgs : CancelEventArgs
    {
        public GridCurrentCellMovingEventArgs(int rowIndex, int colIndex, GridSetCurrentCellOptions options)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
            Options = options;
        }

        public int RowIndex { get; private set; }

        public int ColIndex { get; private set; }

        public GridSetCurrentCellOptions Options { get; private set; }
    }
}
