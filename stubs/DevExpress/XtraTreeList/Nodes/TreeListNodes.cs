// Stands in for DevExpress: the child nodes of a tree list or node.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : IEnumerable<TreeListNode>, IEnumerable
    {
        private readonly List<TreeListNode> m_nodes = new List<TreeListNode>();
        private readonly TreeList m_treeList;

        internal TreeListNodes(TreeList treeList, TreeListNode parent)
        {
            m_treeList = treeList;
            ParentNode = parent;
        }

        public TreeListNode ParentNode { get; private set; }

        public int Count
        {
            get { return m_nodes.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return m_nodes[index]; }
        }

        public TreeListNode FirstNode
        {
            get { return m_nodes.FirstOrDefault(); }
        }

        public TreeListNode LastNode
        {
            get { return m_nodes.LastOrDefault(); }
        }

        public TreeListNode Add(object nodeData)
        {
            return m_treeList.AppendNode(nodeData, ParentNode);
        }

        public void Remove(TreeListNode node)
        {
            m_treeList.DeleteNode(node);
        }

        public void Clear()
        {
            foreach (var node in m_nodes.ToList()) m_treeList.DeleteNode(node);
        }

        public int IndexOf(TreeListNode node)
        {
            return m_nodes.IndexOf(node);
        }

        internal void AddNode(TreeListNode node)
        {
            m_nodes.Add(node);
        }

        internal void RemoveNode(TreeListNode node)
        {
            m_nodes.Remove(node);
        }

        internal void ClearNodes()
        {
            m_nodes.Clear();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return m_nodes.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
