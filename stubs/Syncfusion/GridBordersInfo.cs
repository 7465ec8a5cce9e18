// Stand-in for the Syncfusion Windows Forms grid: GridBordersInfo (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The four sides of a cell's border; a side left unset takes the grid line.
    /// </summary>
    public class GridBordersInfo
    {
        public GridBorder Top { get; set; }

        public GridBorder Bottom { get; set; }

        public GridBorder Left { get; set; }

        public GridBorder Right { get; set; }

        internal void MergeFrom(GridBordersInfo other)
        {
            Top = other.Top ?? Top;
            Bottom = other.Bottom ?? Bottom;
            Left = other.Left ?? Left;
            Right = other.Right ?? Right;
        }
    }
}
