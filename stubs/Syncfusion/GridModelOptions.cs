// Stand-in for the Syncfusion Windows Forms grid: GridModelOptions (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// How the current cell moves past the end of a row.
    /// </summary>
    public class GridModelOptions
    {
        public bool WrapCell { get; set; }

        public GridWrapCellBehavior WrapCellBehavior { get; set; }
    }
}
