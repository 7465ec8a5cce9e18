// Stand-in for the Syncfusion Windows Forms grid: GridQueryCellInfoEventArgs (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Asks for the style and value of a cell before it is shown; the handler fills in <see cref="Style"/>.
    /// </summary>
    public class GridQueryCellInfoEventArgs : EventArgs
    {
        public GridQueryCellInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style)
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
