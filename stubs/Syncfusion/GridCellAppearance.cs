// Stand-in for the Syncfusion Windows Forms grid: GridCellAppearance (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridCellAppearance
    {
        Flat,
        Raised,
        Sunken
    }
}
