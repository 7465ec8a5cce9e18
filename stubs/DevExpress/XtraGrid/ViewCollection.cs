// Stands in for DevExpress: the views of a grid control.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class ViewCollection : Collection<BaseView>
    {
        private readonly GridControl m_grid;

        internal ViewCollection(GridControl grid)
        {
            m_grid = grid;
        }

        public void AddRange(IEnumerable<BaseView> views)
        {
            foreach (var v in views) Add(v);
        }

        protected override void InsertItem(int index, BaseView item)
        {
            base.InsertItem(index, item);
            if (item.GridControl != m_grid) item.GridControl = m_grid;
        }
    }
}
