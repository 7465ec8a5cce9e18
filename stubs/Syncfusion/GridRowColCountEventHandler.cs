// Stand-in for the Syncfusion Windows Forms grid: GridRowColCountEventHandler (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    public delegate void GridRowColCountEventHandler(object sender, GridRowColCountEventArgs e);
}
