// Stand-in for the Syncfusion Windows Forms grid: GridSaveCellInfoEventArgs (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Hands an edited cell's style and value to the handler; a handler that keeps it sets
    /// <see cref="Handled"/>, else the grid keeps the value itself.
    /// </summary>
    public class GridSaveCellInfoEventArgs : EventArgs
    {
        public GridSaveCellInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
            Style = style;
        }

        public int RowIndex { get; private set; }

        public int ColIndex { get; private set; }

        public GridStyleInfo Style { get; private set; }

        public bool Handled { get; set; }
    }
}
