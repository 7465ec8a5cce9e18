// Stand-in for the Syncfusion Windows Forms grid: GridRowColCollection (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The rows or the columns of a grid, as far as hiding them goes.
    /// </summary>
    public class GridRowColCollection
    {
        internal GridRowColCollection(GridModel model)
        {
            Hidden = new GridHiddenCollection(model);
        }

        public GridHiddenCollection Hidden { get; private set; }
    }
}
