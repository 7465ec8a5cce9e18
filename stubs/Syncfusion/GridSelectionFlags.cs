// Stand-in for the Syncfusion Windows Forms grid: GridSelectionFlags (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    [Flags]
    public enum GridSelectionFlags
    {
        None = 0,
        Row = 1,
        Column = 2,
        Table = 4,
        Cell = 8,
        Multiple = 16,
        Shift = 32,
        Keyboard = 64,
        AlphaBlend = 128,
        Any = Row | Column | Table | Cell,
        Default = Any | Multiple | Shift | Keyboard | AlphaBlend
    }
}
