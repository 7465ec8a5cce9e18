// Stand-in for the Syncfusion Windows Forms grid: GridControllerOptions (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    [Flags]
    public enum GridControllerOptions
    {
        None = 0,
        ClickCells = 1,
        SelectCells = 2,
        ResizeCells = 4,
        DragColumnHeader = 8,
        All = ClickCells | SelectCells | ResizeCells | DragColumnHeader
    }
}
