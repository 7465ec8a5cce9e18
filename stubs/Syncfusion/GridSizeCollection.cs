// Stand-in for the Syncfusion Windows Forms grid: GridSizeCollection (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The widths of the columns or the heights of the rows, each falling back to a default.
    /// </summary>
    public class GridSizeCollection
    {
        private readonly Dictionary<int, int> m_Sizes = new Dictionary<int, int>();
        private readonly GridModel m_Model;

        internal GridSizeCollection(GridModel model, int defaultSize)
        {
            m_Model = model;
            DefaultSize = defaultSize;
        }

        public int DefaultSize { get; set; }

        public int this[int index]
        {
            get { int size; return m_Sizes.TryGetValue(index, out size) ? size : DefaultSize; }
            set { m_Sizes[index] = Math.Max(0, value); m_Model.RefreshOwner(); }
        }
    }
}
