// Stand-in for the Syncfusion Windows Forms grid: GridRowHeight (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A row height the designer sets.
    /// </summary>
    public class GridRowHeight
    {
        public GridRowHeight(int index, int size)
        {
            Index = index;
            Size = size;
        }

        public int Index { get; private set; }

        public int Size { get; private set; }
    }
}
