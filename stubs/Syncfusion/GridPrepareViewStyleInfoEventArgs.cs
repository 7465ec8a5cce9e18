// Stand-in for the Syncfusion Windows Forms grid: GridPrepareViewStyleInfoEventArgs (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Lets a cell renderer change the style a cell is drawn with.
    /// </summary>
    public class GridPrepareViewStyleInfoEventArgs : EventArgs
    {
        public GridPrepareViewStyleInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
            Style = style;
        }

        public int RowIndex { get; private set; }

        public int ColIndex { get; private set; }

        public GridStyleInfo Style { get; private set; }
    }
}
