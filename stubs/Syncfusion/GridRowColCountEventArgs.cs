// Stand-in for the Syncfusion Windows Forms grid: GridRowColCountEventArgs (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Asks for the number of rows or columns; a handler that answers sets <see cref="Handled"/>.
    /// </summary>
    public class GridRowColCountEventArgs : EventArgs
    {
        public GridRowColCountEventArgs(int count)
        {
            Count = count;
        }

        public int Count { get; set; }

        public bool Handled { get; set; }
    }
}
