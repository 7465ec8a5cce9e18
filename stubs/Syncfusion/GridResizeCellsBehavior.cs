// Stand-in for the Syncfusion Windows Forms grid: GridResizeCellsBehavior (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    [Flags]
    public enum GridResizeCellsBehavior
    {
        None = 0,
        ResizeSingle = 1,
        InsideGrid = 2,
        OutlineHeaders = 4,
        OutlineBounds = 8,
        Default = ResizeSingle | OutlineHeaders
    }
}
