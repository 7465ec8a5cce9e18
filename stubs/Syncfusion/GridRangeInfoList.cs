// Stand-in for the Syncfusion Windows Forms grid: GridRangeInfoList (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// A list of cell ranges.
    /// </summary>
    public class GridRangeInfoList : List<GridRangeInfo>
    {
        private GridRangeInfo m_ActiveRange;

        /// <summary>
        /// The range that holds the current cell, else the first range.
        /// </summary>
        public GridRangeInfo ActiveRange
        {
            get { return m_ActiveRange != null && Contains(m_ActiveRange) ? m_ActiveRange : Count > 0 ? this[0] : null; }
            internal set { m_ActiveRange = value; }
        }
    }
}
