// Stand-in for the Syncfusion Windows Forms grid: GridHiddenCollection (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Which rows or columns are hidden.
    /// </summary>
    public class GridHiddenCollection
    {
        private readonly HashSet<int> m_Hidden = new HashSet<int>();
        private readonly GridModel m_Model;

        internal GridHiddenCollection(GridModel model)
        {
            m_Model = model;
        }

        public bool this[int index]
        {
            get { return m_Hidden.Contains(index); }
            set { if (value) m_Hidden.Add(index); else m_Hidden.Remove(index); m_Model.RefreshOwner(); }
        }

        public void SetRange(int from, int to, bool hide)
        {
            for (int i = from; i <= to; i++)
                this[i] = hide;
        }
    }
}
