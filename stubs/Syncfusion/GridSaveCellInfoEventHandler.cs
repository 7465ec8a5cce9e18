// Stand-in for the Syncfusion Windows Forms grid: GridSaveCellInfoEventHandler (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public delegate void GridSaveCellInfoEventHandler(object sender, GridSaveCellInfoEventArgs e);
}
