/*
 * Extends the DevExpress TreeList with cached node state for the folder explorer: the last node
 * hit by a mouse press or click, and fields for cut, copied, dragged and drop-target nodes. The
 * mouse handlers hit-test the cursor position, fetch the row object bound to the node there and
 * keep it only when it is a TreeNodeBase. ClearCopyCutData empties the cut and copied fields.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using log4net;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.Nodes;

namespace Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.VisualTree
{
    public class TreeListBase : DevExpress.XtraTreeList.TreeList
    {
        /// <summary>
        /// A cashed value
        /// </summary>
        protected TreeNodeBase m_SelectedNode = null;

        /// <summary>
        /// A cashed value
        /// </summary>
        protected TreeNodeBase m_CutNode = null;

        /// <summary>
        /// A cashed value
        /// </summary>
        protected TreeNodeBase m_CopiedNode = null;        

        protected TreeNodeBase m_CurrentDragTargetNode = null;

        protected TreeNodeBase m_DraggedNode = null;

        protected TreeNodeBase m_targetRow = null;

        public TreeListBase()
        {
            InitializeEvents();

            m_CopiedNode = null;
            m_CutNode = null;
        }

        /// <summary>
        /// Drops the cached cut and copied nodes together; the selected and drag-related nodes are
        /// left as they are.
        /// </summary>
        public void ClearCopyCutData()
        {
            m_CopiedNode = null;
            m_CutNode = null;
        }

        private void InitializeEvents()
        {
            CustomDrawNodeButton += TreeListBase_CustomDrawNodeButton;
            MouseDown += ExplorerTreeList_MouseDown;
        }

        /// <summary>
        /// Runs on every mouse press, which comes before any click, so the selection cache is
        /// updated even for presses that never complete a click.
        /// </summary>
        private void ExplorerTreeList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode node = GetNodeAt(e.X, e.Y);

            if (node != null)
            {
                // GetRow returns the data object bound to the node; rows that are not TreeNodeBase
                // are ignored.
                object o = node.TreeList.GetRow(node.Id);

                if (o != null && o is TreeNodeBase)
                {
                    TreeNodeBase treeNode = (TreeNodeBase)o;

                    object oTag = null;
                    if (treeNode.Tag is System.Runtime.CompilerServices.ITuple)
                        oTag = (treeNode.Tag as System.Runtime.CompilerServices.ITuple)[0];
                    else
                        oTag = treeNode.Tag;

                    m_SelectedNode = treeNode;
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The base call raises MouseClick to subscribers before the cached node is updated
            // here.
            base.OnMouseClick(e);

            DevExpress.XtraTreeList.Nodes.TreeListNode node = GetNodeAt(e.X, e.Y);

            // A click on empty space finds no node and leaves m_SelectedNode as it was.
            if (node != null)
            {
                object o = node.TreeList.GetRow(node.Id);

                if (o != null && o is TreeNodeBase)
                {
                    TreeNodeBase treeNode = (TreeNodeBase)o;
                    m_SelectedNode = treeNode;
                }
            }
        }

        private void TreeListBase_CustomDrawNodeButton(object sender, DevExpress.XtraTreeList.CustomDrawNodeButtonEventArgs e)
        {
            Color color = ColorTranslator.FromHtml("#66D3D3D3");

            Color borderColor = ColorTranslator.FromHtml("#FFBBBBBB");
        }

        private void treeList_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
            // Picks state image index 1 for an expanded node and 0 for a collapsed one.
            if (e.Node.Expanded)
                e.NodeImageIndex = 1;
            else
                e.NodeImageIndex = 0;
        }

        #region member

        /// <summary>
        /// Logger named after the declaring type, found by reflection when the type is initialized.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
     

        #endregion
    }
}
