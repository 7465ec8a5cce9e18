// Stand-in for the Syncfusion Windows Forms grid: GridTextAlign (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridTextAlign
    {
        Default,
        Left,
        Center,
        Right
    }
}
