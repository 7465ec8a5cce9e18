// Stands in for DevExpress: cells of a column shown as one.
using System.Collections.Generic;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridMergedCellInfo
    {
        public GridMergedCellInfo()
        {
            MergedCells = new List<GridCellInfo>();
        }

        /// <summary>The cells, top to bottom.</summary>
        public List<GridCellInfo> MergedCells { get; private set; }
    }
}
