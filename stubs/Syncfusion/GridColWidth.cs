// Stand-in for the Syncfusion Windows Forms grid: GridColWidth (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A column width the designer sets.
    /// </summary>
    public class GridColWidth
    {
        public GridColWidth(int index, int size)
        {
            Index = index;
            Size = size;
        }

        public int Index { get; private set; }

        public int Size { get; private set; }
    }
}
