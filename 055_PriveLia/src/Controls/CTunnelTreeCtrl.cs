using System;
using System.Drawing;
using System.Windows.Forms;
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.PointCloudImport;
using structure;

namespace PriveLia.Controls
{
    /// <summary>
    /// The main window's tunnel tree: the structure's reference lines, each with its chainage range.
    /// Picking a line hands its range (and the cross-section's chainage kept within it) to the main
    /// window; double-clicking it asks the main window to move to the line's start.
    /// </summary>
    public class CTunnelTreeCtrl : UserControl
    {
        /// <summary>
        /// Event data: the chainage range of the picked reference line and the chainage to show.
        /// </summary>
        public class ChainageRangeEventArgs : EventArgs
        {
            public ChainageRangeEventArgs(int refLineNo, double minChainage, double maxChainage, double currentChainage)
            {
                RefLineNo = refLineNo;
                MinChainage = minChainage;
                MaxChainage = maxChainage;
                CurrentChainage = currentChainage;
            }

            public int RefLineNo { get; private set; }

            public double MinChainage { get; private set; }

            public double MaxChainage { get; private set; }

            public double CurrentChainage { get; private set; }
        }

        public delegate void ChainageRangeHandler(object sender, ChainageRangeEventArgs args);

        /// <summary>
        /// Raised when a reference line is picked.
        /// </summary>
        public event ChainageRangeHandler ChainageRange;

        /// <summary>
        /// Raised when the tree was filled from another structure.
        /// </summary>
        public event EventHandler StructureUpdated;

        /// <summary>
        /// Raised when a line is double-clicked: the main window moves to its start.
        /// </summary>
        public event EventHandler<RequestMoveToChainageEventArgs> RaiseRequestMoveToChainage;

        private readonly TreeView m_tree = new TreeView();
        private readonly TunnelCrossSection m_crossSection;
        private Structure m_structure;
        private bool m_filling;

        public CTunnelTreeCtrl(Form owner, ImageList images, TunnelCrossSection crossSection)
        {
            m_crossSection = crossSection;
            m_tree.Dock = DockStyle.Fill;
            m_tree.HideSelection = false;
            if (images != null)
                m_tree.ImageList = images;
            m_tree.AfterSelect += new TreeViewEventHandler(m_tree_AfterSelect);
            m_tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(m_tree_NodeMouseDoubleClick);
            Controls.Add(m_tree);
        }

        /// <summary>
        /// The formats the chainages are shown in.
        /// </summary>
        public FormatCommandManager FormatManager { get; set; }

        /// <summary>
        /// The structure shown; setting it fills the tree again.
        /// </summary>
        public Structure Structure
        {
            get { return m_structure; }
            set
            {
                m_structure = value;
                DoFillNodes();
                if (StructureUpdated != null)
                    StructureUpdated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fills the tree with the structure's reference lines (numbered from 1) and picks the first.
        /// </summary>
        public void DoFillNodes()
        {
            m_tree.BeginUpdate();
            m_tree.Nodes.Clear();
            if (m_structure != null)
            {
                for (int no = 1; ; no++)
                {
                    RefLine line = m_structure.GetRefLinePtr(no);
                    if (line == null)
                        break;
                    TreeNode node = new TreeNode(string.Format("{0}: {1} {2:0.000} - {3:0.000}",
                        no, Properties.Resources.strChainage, line.GetFromChainage(), line.GetToChainage()));
                    node.Tag = no;
                    m_tree.Nodes.Add(node);
                }
            }
            m_tree.EndUpdate();
            if (m_tree.Nodes.Count == 0)
                return;
            // The tree raises no AfterSelect before its window exists (the main window fills it
            // while it is built), so the first line's range is handed on here.
            m_filling = true;
            m_tree.SelectedNode = m_tree.Nodes[0];
            m_filling = false;
            PickLine(m_tree.Nodes[0]);
        }

        private void m_tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!m_filling)
                PickLine(e.Node);
        }

        private void PickLine(TreeNode node)
        {
            if (m_structure == null || node == null || ChainageRange == null)
                return;
            int no = (int)node.Tag;
            RefLine line = m_structure.GetRefLinePtr(no);
            double current = m_crossSection != null ? m_crossSection.CurrentChainageNo : line.GetFromChainage();
            ChainageRange(this, new ChainageRangeEventArgs(no, line.GetFromChainage(), line.GetToChainage(), current));
        }

        private void m_tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (m_structure == null || RaiseRequestMoveToChainage == null)
                return;
            RefLine line = m_structure.GetRefLinePtr((int)e.Node.Tag);
            RaiseRequestMoveToChainage(this, new RequestMoveToChainageEventArgs(line.GetFromChainage()));
        }
    }
}
