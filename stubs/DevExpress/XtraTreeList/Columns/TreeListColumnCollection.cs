// Stands in for DevExpress: the columns of a tree list.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        private readonly TreeList m_treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            m_treeList = treeList;
        }

        public TreeListColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName); }
        }

        /// <summary>Adds a new column and answers it.</summary>
        public TreeListColumn Add()
        {
            var column = new TreeListColumn();
            Add(column);
            return column;
        }

        public TreeListColumn AddField(string fieldName)
        {
            var column = Add();
            column.FieldName = fieldName;
            return column;
        }

        public TreeListColumn AddVisible(string fieldName)
        {
            var column = AddField(fieldName);
            column.VisibleIndex = this.Count(c => c.Visible);
            return column;
        }

        public void AddRange(IEnumerable<TreeListColumn> columns)
        {
            foreach (var c in columns) Add(c);
        }

        public TreeListColumn ColumnByFieldName(string fieldName)
        {
            return this.FirstOrDefault(c => c.FieldName == fieldName);
        }

        public TreeListColumn ColumnByName(string name)
        {
            return this.FirstOrDefault(c => c.Name == name);
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            base.InsertItem(index, item);
            item.TreeList = m_treeList;
            if (item.AbsoluteIndex < 0) item.AbsoluteIndex = Count - 1;
            m_treeList.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].TreeList = null;
            base.RemoveItem(index);
            m_treeList.LayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (var c in this) c.TreeList = null;
            base.ClearItems();
            m_treeList.LayoutChanged();
        }
    }
}
