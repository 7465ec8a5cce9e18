// Stands in for DevExpress: the columns a view sorts (and groups) by, in order.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        private readonly ColumnView m_view;
        private bool m_updating;

        internal GridColumnSortInfoCollection(ColumnView view)
        {
            m_view = view;
        }

        /// <summary>How many of the first sort columns group the rows.</summary>
        public int GroupCount { get; private set; }

        public int IndexOf(GridColumn column)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Column == column) return i;
            return -1;
        }

        public void Remove(GridColumn column)
        {
            int i = IndexOf(column);
            if (i >= 0) RemoveAt(i);
        }

        public void ClearAndAddRange(GridColumnSortInfo[] infos, int groupCount)
        {
            m_updating = true;
            Clear();
            foreach (var info in infos) Add(info);
            GroupCount = groupCount;
            m_updating = false;
            for (int i = 0; i < Count; i++)
                if (i < groupCount) this[i].Column.GroupIndex = i;
            m_view.DataChanged();
        }

        public void ClearAndAddRange(GridColumnSortInfo[] infos)
        {
            ClearAndAddRange(infos, 0);
        }

        internal void ColumnSortOrderChanged(GridColumn column)
        {
            if (m_updating) return;
            int i = IndexOf(column);
            if (column.SortOrder == ColumnSortOrder.None) { if (i >= 0) RemoveAt(i); }
            else if (i >= 0) SetItem(i, new GridColumnSortInfo(column, column.SortOrder));
            else Add(new GridColumnSortInfo(column, column.SortOrder));
        }

        protected override void InsertItem(int index, GridColumnSortInfo item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, GridColumnSortInfo item)
        {
            base.SetItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            GroupCount = System.Math.Min(GroupCount, Count);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            GroupCount = 0;
            Changed();
        }

        private void Changed()
        {
            if (!m_updating) m_view.DataChanged();
        }
    }
}
