// Stand-in for the Syncfusion Windows Forms grid: GridSetCurrentCellOptions (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    [Flags]
    public enum GridSetCurrentCellOptions
    {
        None = 0,
        SetFocus = 1,
        ScrollInView = 2,
        BeginEndUpdate = 4
    }
}
