// Stand-in for the Syncfusion Windows Forms grid: GridDirectionType (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridDirectionType
    {
        None,
        Left,
        Right,
        Top,
        Bottom
    }
}
