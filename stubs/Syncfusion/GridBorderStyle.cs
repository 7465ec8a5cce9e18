// Stand-in for the Syncfusion Windows Forms grid: GridBorderStyle (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public enum GridBorderStyle
    {
        NotSet,
        None,
        Solid,
        Dotted,
        Dashed
    }
}
