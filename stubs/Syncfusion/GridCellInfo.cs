// Stand-in for the Syncfusion Windows Forms grid: GridCellInfo (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A style the designer gives a cell; row or column -1 stands for every row or column.
    /// </summary>
    public class GridCellInfo
    {
        public GridCellInfo()
        {
            StyleInfo = new GridStyleInfo();
        }

        public int Row { get; set; }

        public int Col { get; set; }

        public GridStyleInfo StyleInfo { get; private set; }
    }
}
