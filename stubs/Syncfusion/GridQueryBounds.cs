// Stand-in for the Syncfusion Windows Forms grid: GridQueryBounds (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridQueryBounds
    {
        Width,
        Height
    }
}
