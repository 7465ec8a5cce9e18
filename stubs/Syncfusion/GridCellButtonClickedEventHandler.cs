// Stand-in for the Syncfusion Windows Forms grid: GridCellButtonClickedEventHandler (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public delegate void GridCellButtonClickedEventHandler(object sender, GridCellButtonClickedEventArgs e);
}
