// Stand-in for the Syncfusion Windows Forms grid: GridCellButtonClickedEventArgs (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Tells that a button inside a cell was clicked.
    /// </summary>
    public class GridCellButtonClickedEventArgs : EventArgs
    {
        public GridCellButtonClickedEventArgs(int rowIndex, int colIndex, int buttonIndex, GridCellButton button)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
            ButtonIndex = buttonIndex;
            Button = button;
        }

        public int RowIndex { get; private set; }

        public int ColIndex { get; private set; }

        public int ButtonIndex { get; private set; }

        public GridCellButton Button { get; private set; }
    }
}
