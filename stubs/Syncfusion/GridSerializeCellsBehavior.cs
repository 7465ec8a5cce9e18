// Stand-in for the Syncfusion Windows Forms grid: GridSerializeCellsBehavior (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
    [Flags]
    public enum GridSerializeCellsBehavior
    {
        None = 0,
        SerializeAsRangeStylesIntoCode = 1,
        SerializeIntoCode = 2,
        IncludeSelectedCells = 4
    }
}
