// Stand-in for the Syncfusion Windows Forms grid: GridCellModelCollection (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The cell models of a grid, by cell type name.
    /// </summary>
    public class GridCellModelCollection
    {
        private readonly Dictionary<string, GridCellModelBase> m_Models = new Dictionary<string, GridCellModelBase>();

        public void Add(string name, GridCellModelBase model)
        {
            m_Models[name] = model;
        }

        public GridCellModelBase this[string name]
        {
            get { GridCellModelBase model; return name != null && m_Models.TryGetValue(name, out model) ? model : null; }
        }
    }
}
