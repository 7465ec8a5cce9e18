// Stand-in for the Syncfusion Windows Forms grid: GridCurrentCellMovedEventArgs (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Tells that the current cell has moved.
    /// </summary>
    public class GridCurrentCellMovedEventArgs : EventArgs
    {
        public GridCurrentCellMovedEventArgs(GridSetCurrentCellOptions options)
        {
            Options = options;
        }

        public GridSetCurrentCellOptions Options { get; private set; }
    }
}
