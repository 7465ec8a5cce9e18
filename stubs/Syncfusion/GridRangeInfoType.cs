// Stand-in for the Syncfusion Windows Forms grid: GridRangeInfoType (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridRangeInfoType
    {
        Empty,
        Cells,
        Rows,
        Cols,
        Table
    }
}
