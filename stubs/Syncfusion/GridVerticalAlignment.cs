// Stand-in for the Syncfusion Windows Forms grid: GridVerticalAlignment (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridVerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }
}
