// Stand-in for the Syncfusion Windows Forms grid: GridCellClickEventHandler (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public delegate void GridCellClickEventHandler(object sender, GridCellClickEventArgs e);
}
