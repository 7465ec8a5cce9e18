// Stand-in for the Syncfusion Windows Forms grid: GridHorizontalAlignment (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridHorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
