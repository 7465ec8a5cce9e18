// Stands in for DevExpress: a node of a tree list: its cell values (by column index), children, check and expand state.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<int, object> m_values = new Dictionary<int, object>();
        private CheckState m_checkState;
        private bool m_expanded;
        private bool m_visible = true;

        internal TreeListNode(int id, TreeList treeList, TreeListNode parent)
        {
            Id = id;
            TreeList = treeList;
            ParentNode = parent;
            Nodes = new TreeListNodes(treeList, this);
        }

        public int Id { get; private set; }

        public TreeList TreeList { get; private set; }

        public TreeListNode ParentNode { get; private set; }

        public TreeListNodes Nodes { get; private set; }

        public object Tag { get; set; }

        /// <summary>The object the node stands for (its data source row in virtual mode).</summary>
        internal object Data { get; set; }

        internal bool ChildrenLoaded { get; set; }

        public int Level
        {
            get { return ParentNode == null ? 0 : ParentNode.Level + 1; }
        }

        /// <summary>True when the node has (or is marked to get, on expanding) child nodes.</summary>
        public bool HasChildren
        {
            get { return Nodes.Count > 0 || m_hasChildren || (Data != null && !ChildrenLoaded && TreeList.HasVirtualChildren(this)); }
            set { m_hasChildren = value; TreeList.NodeChanged(this, true); }
        }

        private bool m_hasChildren;

        public int StateImageIndex { get; set; } = -1;

        public int SelectImageIndex { get; set; } = -1;

        public int ImageIndex { get; set; } = -1;

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; TreeList.NodeChanged(this, true); }
        }

        public bool Checked
        {
            get { return m_checkState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public CheckState CheckState
        {
            get { return m_checkState; }
            set
            {
                if (m_checkState == value) return;
                m_checkState = value;
                TreeList.NodeChecked(this);
            }
        }

        public bool Expanded
        {
            get { return m_expanded; }
            set
            {
                if (m_expanded == value) return;
                if (value) TreeList.ExpandNode(this);
                else TreeList.CollapseNode(this);
            }
        }

        internal void SetExpanded(bool expanded)
        {
            m_expanded = expanded;
        }

        public void Expand()
        {
            Expanded = true;
        }

        public void Collapse()
        {
            Expanded = false;
        }

        public void ExpandAll()
        {
            Expand();
            foreach (TreeListNode child in Nodes) child.ExpandAll();
        }

        public void CollapseAll()
        {
            foreach (TreeListNode child in Nodes) child.CollapseAll();
            Collapse();
        }

        /// <summary>The value of a cell, by column, column index or field name.</summary>
        public object this[object columnId]
        {
            get { return GetValue(columnId); }
            set { SetValue(columnId, value); }
        }

        public object GetValue(object columnId)
        {
            int index = TreeList.ColumnIndex(columnId);
            if (Data != null && TreeList.IsVirtual) return TreeList.GetVirtualValue(this, index);
            return index >= 0 && m_values.TryGetValue(index, out var value) ? value : null;
        }

        public void SetValue(object columnId, object value)
        {
            int index = TreeList.ColumnIndex(columnId);
            if (index < 0) return;
            // In virtual mode GetValue always asks VirtualTreeGetCellValue, so a value stored here
            // is not read back; DevExpress hands such a value to VirtualTreeSetCellValue instead.
            m_values[index] = value;
            TreeList.CellChanged(this, index, value);
        }

        /// <summary>The text a cell is shown with.</summary>
        public string GetDisplayText(object columnId)
        {
            return TreeList.GetDisplayText(this, TreeList.ColumnIndex(columnId));
        }

        internal void SetValues(object[] values)
        {
            for (int i = 0; values != null && i < values.Length; i++) m_values[i] = values[i];
        }

        public override string ToString()
        {
            return GetDisplayText(0);
        }
    }
}
