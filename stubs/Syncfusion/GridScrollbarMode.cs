// Stand-in for the Syncfusion Windows Forms grid: GridScrollbarMode (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridScrollbarMode
    {
        Disabled,
        Enabled,
        Automatic,
        Shared
    }
}
