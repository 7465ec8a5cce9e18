// Stands in for DevExpress: the columns of a grid view.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView m_view;

        public GridColumnCollection(ColumnView view)
        {
            m_view = view;
        }

        public ColumnView View
        {
            get { return m_view; }
        }

        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName); }
        }

        public void AddRange(IEnumerable<GridColumn> columns)
        {
            foreach (var c in columns) Add(c);
        }

        public GridColumn AddField(string fieldName)
        {
            var column = m_view.CreateColumn();
            column.FieldName = fieldName;
            Add(column);
            return column;
        }

        public GridColumn AddVisible(string fieldName, string caption)
        {
            var column = AddField(fieldName);
            column.Caption = caption;
            column.Visible = true;
            return column;
        }

        public GridColumn AddVisible(string fieldName)
        {
            return AddVisible(fieldName, null);
        }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            return this.FirstOrDefault(c => c.FieldName == fieldName);
        }

        public GridColumn ColumnByName(string name)
        {
            return this.FirstOrDefault(c => c.Name == name);
        }

        /// <summary>Moves a column to another place in the collection.</summary>
        public void MoveTo(int index, GridColumn column)
        {
            if (!Contains(column)) return;
            Items.Remove(column);
            Items.Insert(System.Math.Max(0, System.Math.Min(index, Count)), column);
            m_view.LayoutChanged();
        }

        internal void ColumnVisibleChanged(GridColumn column)
        {
            m_view.ColumnMoved(column);
            var shown = this.Where(c => c.Visible && c != column).OrderBy(c => c.VisibleIndexCore).ToList();
            if (column.Visible)
            {
                int index = column.VisibleIndexCore < 0 ? shown.Count : System.Math.Min(column.VisibleIndexCore, shown.Count);
                shown.Insert(index, column);
            }
            for (int i = 0; i < shown.Count; i++) shown[i].VisibleIndexCore = i;
            if (!column.Visible) column.VisibleIndexCore = -1;
            m_view.LayoutChanged();
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = m_view;
            if (item.Visible) ColumnVisibleChanged(item);
            else m_view.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            var column = this[index];
            base.RemoveItem(index);
            column.View = null;
            m_view.SortInfo.Remove(column);
            m_view.LayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (var c in this) c.View = null;
            base.ClearItems();
            m_view.SortInfo.Clear();
            m_view.LayoutChanged();
        }
    }
}
