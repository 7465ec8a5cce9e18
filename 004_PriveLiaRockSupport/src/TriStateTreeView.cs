using System.Collections.Generic;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// A tree view whose check boxes have a third, grey state: a node is grey while only some of
    /// its children are checked. Ticking a node ticks its whole branch and sets its parents from
    /// their children. AfterCheck is raised for the node that was changed, not for the nodes that
    /// follow it.
    /// </summary>
    public class TriStateTreeView : TreeView
    {
        public enum CheckState
        {
            Unchecked,
            Checked,
            GreyChecked
        }

        private readonly Dictionary<TreeNode, CheckState> m_states = new Dictionary<TreeNode, CheckState>();

        /// <summary>
        /// True while the nodes that follow a change are set; their AfterCheck is not raised.
        /// </summary>
        private bool m_following;

        public TriStateTreeView()
        {
            CheckBoxes = true;
        }

        public CheckState GetChecked(TreeNode node)
        {
            CheckState state;
            if (m_states.TryGetValue(node, out state))
                return state;
            return node.Checked ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Sets a node's state; with updateChildren its whole branch takes a checked or unchecked
        /// state, with updateParents each parent becomes checked, unchecked or grey from its children.
        /// A grey node shows as checked.
        /// </summary>
        public void SetChecked(TreeNode node, CheckState state, bool updateChildren, bool updateParents)
        {
            bool following = m_following;
            m_following = true;
            try
            {
                if (updateChildren && state != CheckState.GreyChecked)
                    foreach (TreeNode child in node.Nodes)
                        SetChecked(child, state, true, false);
            }
            finally
            {
                m_following = following;
            }

            Store(node, state);

            if (updateParents)
            {
                m_following = true;
                try
                {
                    for (TreeNode parent = node.Parent; parent != null; parent = parent.Parent)
                        Store(parent, FromChildren(parent));
                }
                finally
                {
                    m_following = following;
                }
            }
        }

        private void Store(TreeNode node, CheckState state)
        {
            m_states[node] = state;
            node.Checked = state != CheckState.Unchecked;
        }

        private CheckState FromChildren(TreeNode parent)
        {
            bool anyChecked = false, anyUnchecked = false;
            foreach (TreeNode child in parent.Nodes)
            {
                CheckState state = GetChecked(child);
                anyChecked |= state != CheckState.Unchecked;
                anyUnchecked |= state != CheckState.Checked;
            }
            if (anyChecked && anyUnchecked)
                return CheckState.GreyChecked;
            return anyChecked ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// A box ticked by mouse or key sets the node's branch and parents as SetChecked does.
        /// </summary>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (m_following)
                return;
            if (e.Action != TreeViewAction.Unknown)
                SetChecked(e.Node, e.Node.Checked ? CheckState.Checked : CheckState.Unchecked, true, true);
            base.OnAfterCheck(e);
        }
    }
}
