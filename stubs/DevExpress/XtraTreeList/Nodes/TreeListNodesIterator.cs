// Stands in for DevExpress: walks every node of a tree list.
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodesIterator
    {
        private readonly TreeList m_treeList;

        internal TreeListNodesIterator(TreeList treeList)
        {
            m_treeList = treeList;
        }

        /// <summary>Every node, parents before their children.</summary>
        public IEnumerable<TreeListNode> All
        {
            get { return Walk(m_treeList.Nodes); }
        }

        private static IEnumerable<TreeListNode> Walk(TreeListNodes nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;
                foreach (var child in Walk(node.Nodes)) yield return child;
            }
        }

        public void DoOperation(Operations.TreeListOperation operation)
        {
            foreach (var node in All) operation.Execute(node);
        }
    }
}
