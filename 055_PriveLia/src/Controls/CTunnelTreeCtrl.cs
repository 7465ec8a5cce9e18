using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PriveLia.Forms;
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Interfaces;
using PriveLiaClassLibrary.PointCloudImport;
using structure;

namespace PriveLia.Controls
{
    /// <summary>
    /// The main window's tunnel tree: the structure's reference lines, each with its chainage range,
    /// and under each line its elements by kind. Picking a line hands its range (and the
    /// cross-section's chainage kept within it) to the main window; double-clicking it asks the main
    /// window to move to the line's start. The element dialogs open from the nodes' menus (a kind's
    /// New, an element's or the line's Edit; double-clicking an element edits it) through the form
    /// manager, which reports the element worked on to the owner window.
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

        /// <summary>
        /// An element kind listed under each line: its node's text, its native class, the dialog
        /// that makes and edits it (registered with the form manager under its class name) and what
        /// the dialog is told on making one (a pavement's side).
        /// </summary>
        private sealed class ElementKind
        {
            public ElementKind(string text, string implementationName, Func<CGeometricElementBaseForm> dialog, string createInfo = "")
            {
                Text = text;
                ImplementationName = implementationName;
                Dialog = dialog;
                CreateInfo = createInfo;
            }

            public string Text { get; private set; }
            public string ImplementationName { get; private set; }
            public Func<CGeometricElementBaseForm> Dialog { get; private set; }
            public string CreateInfo { get; private set; }
        }

        private static readonly ElementKind[] C_KINDS =
        {
            new ElementKind(Properties.Resources.strNodeNameInnerProfile, "CBaseInnerTunnelProfile", () => new InnerTunnelProfileForm()),
            new ElementKind(Properties.Resources.strNodeNamePerimeter, "CBasePerimeter", () => new PerimeterForm()),
            new ElementKind(Properties.Resources.strNodeNameFreeSpace, "CBaseFreeSpace", () => new FreeSpaceForm()),
            new ElementKind(Properties.Resources.strNodeNameDesignedBase, "CBaseDesignedBase", () => new DesignedBaseForm()),
            new ElementKind(Properties.Resources.strNodeNameLeftPavement, "CBasePavement", () => new PavementForm(), "lp"),
            new ElementKind(Properties.Resources.strNodeNameRightPavemenet, "CBasePavement", () => new PavementForm(), "rp"),
            new ElementKind(Properties.Resources.strNodeNameBolts, "CBaseBoltGroup", () => new BoltForm()),
            new ElementKind(Properties.Resources.strNodeNameNiches, "CNicheGroup", () => new NichesForm()),
            new ElementKind(Properties.Resources.strNodeNameCrossTunnels, "CCrossConnectionGroup", () => new CrossConnectionForm()),
        };

        private static readonly ElementKind C_REFLINE = new ElementKind(Properties.Resources.strNodeNameReferenceLine, "CBaseRefLine", () => new RefLineEditor());

        private readonly TreeView m_tree = new TreeView();
        private readonly TunnelCrossSection m_crossSection;
        private readonly Form m_owner;
        private readonly CFormManager m_formManager;
        private Structure m_structure;
        private bool m_filling;

        public CTunnelTreeCtrl(Form owner, ImageList images, TunnelCrossSection crossSection)
        {
            m_owner = owner;
            m_formManager = new CFormManager(owner as IFormManagerOwner);
            m_crossSection = crossSection;
            m_tree.Dock = DockStyle.Fill;
            m_tree.HideSelection = false;
            if (images != null)
                m_tree.ImageList = images;
            m_tree.AfterSelect += new TreeViewEventHandler(m_tree_AfterSelect);
            m_tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(m_tree_NodeMouseDoubleClick);
            m_tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(m_tree_NodeMouseClick);
            Controls.Add(m_tree);
        }

        /// <summary>
        /// The element dialogs go with the tree (and its window): a dialog left open would report to
        /// a window that is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (ElementKind kind in C_KINDS.Concat(new[] { C_REFLINE }))
                {
                    CGeometricElementBaseForm dialog = m_formManager.GetForm(kind.ImplementationName);
                    if (dialog != null && m_formManager.UnRegisterForm(kind.ImplementationName))
                        dialog.Dispose();
                }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form manager the element dialogs are opened through.
        /// </summary>
        public CFormManager FormManager
        {
            get { return m_formManager; }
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
        /// Fills the tree with the structure's reference lines (numbered from 1), each with its
        /// elements by kind, keeps the nodes that were open open and picks the line picked before
        /// (the first at the start).
        /// </summary>
        public void DoFillNodes()
        {
            HashSet<string> expanded = new HashSet<string>(AllNodes(m_tree.Nodes).Where(n => n.IsExpanded).Select(n => n.FullPath));
            int picked = m_tree.SelectedNode == null ? 0 : LineNode(m_tree.SelectedNode).Index;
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
                    foreach (ElementKind kind in C_KINDS)
                    {
                        TreeNode kindNode = node.Nodes.Add(kind.Text);
                        kindNode.Tag = kind;
                        foreach (CManagedStructuredElement element in Elements(line, no, kind))
                            kindNode.Nodes.Add(new TreeNode(string.Format("{0} {1:0.000} - {2:0.000}", element.Name, element.FromChainage, element.ToChainage)) { Tag = element });
                    }
                    m_tree.Nodes.Add(node);
                }
            }
            foreach (TreeNode node in AllNodes(m_tree.Nodes).Where(n => expanded.Contains(n.FullPath)))
                node.Expand();
            m_tree.EndUpdate();
            if (m_tree.Nodes.Count == 0)
                return;
            TreeNode pick = m_tree.Nodes[Math.Min(picked, m_tree.Nodes.Count - 1)];
            // The tree raises no AfterSelect before its window exists (the main window fills it
            // while it is built), so the line's range is handed on here.
            m_filling = true;
            m_tree.SelectedNode = pick;
            m_filling = false;
            PickLine(pick);
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in AllNodes(node.Nodes))
                    yield return child;
            }
        }

        private static TreeNode LineNode(TreeNode node)
        {
            while (node.Parent != null)
                node = node.Parent;
            return node;
        }

        /// <summary>
        /// The line's elements of the kind, as the dialogs take them to edit (found again on the
        /// line by their chainage and name).
        /// </summary>
        private static IEnumerable<CManagedStructuredElement> Elements(RefLine line, int no, ElementKind kind)
        {
            ArrayList groups = new ArrayList();
            if (kind.ImplementationName == "CNicheGroup")
            {
                line.GetAllNicheGroups(groups);
                foreach (NicheGroup group in groups)
                    yield return new CManagedStructuredElement(line, group.GetName(), kind.ImplementationName, group.FromChainage, group.ToChainage, no, 0.0, 0, kind.CreateInfo, "", 0);
                yield break;
            }
            if (kind.ImplementationName == "CCrossConnectionGroup")
            {
                line.GetAllCrossConnectionGroups(groups);
                foreach (CrossConnectionGroup group in groups)
                    yield return new CManagedStructuredElement(line, group.GetName(), kind.ImplementationName, group.FromChainage, group.ToChainage, no, 0.0, 0, kind.CreateInfo, "", 0);
                yield break;
            }
            foreach (IRefLineEditorObject element in line.GetAllElements(new ArrayList { kind.ImplementationName }, 0))
                if (!(element is BasePavement) || ((BasePavement)element).IsLeft() == (kind.CreateInfo == "lp"))
                    yield return new CManagedStructuredElement(line, element.Name, kind.ImplementationName, element.StartChainage, element.EndChainage, no, 0.0, 0, kind.CreateInfo, "", element.ID);
        }

        /// <summary>
        /// The kind's dialog, registered with the form manager (owned by the owner window) when first
        /// asked for; its name.
        /// </summary>
        private string Dialog(ElementKind kind)
        {
            string name = kind.ImplementationName;
            if (m_formManager.GetForm(name) == null)
            {
                CGeometricElementBaseForm dialog = kind.Dialog();
                dialog.Owner = m_owner;
                m_formManager.RegisterForm(name, dialog);
            }
            return name;
        }

        /// <summary>
        /// Opens the dialog that makes a new element of the kind on the node's line.
        /// </summary>
        private bool NewElement(TreeNode kindNode)
        {
            ElementKind kind = (ElementKind)kindNode.Tag;
            int no = (int)LineNode(kindNode).Tag;
            RefLine line = m_structure.GetRefLinePtr(no);
            CManagedStructuredElement lineElement = new CManagedStructuredElement(line, "", C_REFLINE.ImplementationName, line.GetFromChainage(), line.GetToChainage(), no, 0.0, 0, "", "", 0);
            return m_formManager.NewElement(Dialog(kind), m_structure, lineElement, kind.CreateInfo);
        }

        /// <summary>
        /// Opens the dialog that edits the node's element, or the reference line editor on a line.
        /// </summary>
        private bool EditElement(TreeNode node)
        {
            if (node.Tag is int)
            {
                RefLine line = m_structure.GetRefLinePtr((int)node.Tag);
                CManagedStructuredElement lineElement = new CManagedStructuredElement(line, "", C_REFLINE.ImplementationName, line.GetFromChainage(), line.GetToChainage(), (int)node.Tag, 0.0, 0, "", "", 0);
                return m_formManager.EditElement(Dialog(C_REFLINE), m_structure, lineElement, "");
            }
            CManagedStructuredElement element = (CManagedStructuredElement)node.Tag;
            return m_formManager.EditElement(Dialog((ElementKind)node.Parent.Tag), m_structure, element, element.Description);
        }

        /// <summary>
        /// A right click offers the node's menu: New on a kind, Edit on an element or a line.
        /// </summary>
        private void m_tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right || m_structure == null)
                return;
            m_tree.SelectedNode = e.Node;
            NodeMenu(e.Node).Show(m_tree, e.Location);
        }

        private ContextMenu NodeMenu(TreeNode node)
        {
            ContextMenu menu = new ContextMenu();
            if (node.Tag is ElementKind)
                menu.MenuItems.Add("New...", delegate { NewElement(node); });
            else
                menu.MenuItems.Add("Edit...", delegate { EditElement(node); });
            return menu;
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
            int no = (int)LineNode(node).Tag;
            RefLine line = m_structure.GetRefLinePtr(no);
            double current = m_crossSection != null ? m_crossSection.CurrentChainageNo : line.GetFromChainage();
            ChainageRange(this, new ChainageRangeEventArgs(no, line.GetFromChainage(), line.GetToChainage(), current));
        }

        private void m_tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (m_structure != null && e.Node.Tag is CManagedStructuredElement)
            {
                EditElement(e.Node);
                return;
            }
            if (m_structure == null || RaiseRequestMoveToChainage == null || !(e.Node.Tag is int))
                return;
            RefLine line = m_structure.GetRefLinePtr((int)e.Node.Tag);
            RaiseRequestMoveToChainage(this, new RequestMoveToChainageEventArgs(line.GetFromChainage()));
        }
    }
}
