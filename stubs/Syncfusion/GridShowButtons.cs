// Stand-in for the Syncfusion Windows Forms grid: GridShowButtons (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridShowButtons
    {
        Show,
        ShowCurrentRow,
        ShowCurrentCell,
        Hide
    }
}
