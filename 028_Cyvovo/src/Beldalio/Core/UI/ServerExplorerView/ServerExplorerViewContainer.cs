using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.Server.UI;
using Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer;
using Divelements.SandGrid;

namespace Cyvovo.Beldalio.Core.UI.ServerExplorerView
{
    /// <summary>
    /// The server explorer: the model server connections (the connection files of the server connections folder),
    /// each listing, once logged on (when first expanded), the server's models, each model its projects. The context
    /// menu of a node offers the server actions written for its connection, model or project.
    /// </summary>
    public class ServerExplorerViewContainer : UiViewBase
    {
        private const string ServerActionsId = "Cyvovo.Novapoint.Core.Server.UI.ServerActions.";

        /// <summary>
        /// The server actions of a connection's context menu.
        /// </summary>
        private static readonly string[] s_EntityActionIds = { "LogOnEntity", "LogOffEntity", "AddEntity", "EditEntity", "RemoveEntity" };

        /// <summary>
        /// The server actions of a model's context menu.
        /// </summary>
        private static readonly string[] s_ModelActionIds = { "AddQuadriDCMProjectContextMenu", "LogOffServer", "ModifyServer", "RemoveServer" };

        /// <summary>
        /// The server actions of a project's context menu.
        /// </summary>
        private static readonly string[] s_ProjectActionIds = { "AddQuadriDCMProjectContextMenu" };

        private readonly VisualNodesTreeControl m_Tree;
        private bool m_Listening;

        public ServerExplorerViewContainer()
        {
            m_Tree = new VisualNodesTreeControl { Dock = DockStyle.Fill, AllowMultipleSelection = false };
            m_Tree.NodeFactory.Builders.Add(new QuadriCloudEntityBuilder());
            m_Tree.NodeFactory.Builders.Add(new QuadriCloudModelBuilder());
            m_Tree.NodeFactory.Builders.Add(new QuadriCloudProjectBuilder());
            m_Tree.NodeFactory.Builders.Add(new QuadriCloudModelInfoBuilder());
            m_Tree.NodeFactory.Builders.Add(new QuadriCloudProjectInfoBuilder());
            m_Tree.NodeFactory.ChildBuilders.Add(new QuadriCloudEntityModelBuilder());
            m_Tree.NodeFactory.ChildBuilders.Add(new QuadriCloudModelProjectBuilder());
            m_Tree.ContextMenuStrip = new ContextMenuStrip();
            m_Tree.ContextMenuStrip.Opening += ContextMenuOpening;
            Controls.Add(m_Tree);
        }

        public ServerExplorerViewContainer(string text) : this()
        {
            Text = text;
        }

        public ServerExplorerViewContainer(string text, string id) : this(text)
        {
            ID = id;
        }

        /// <summary>
        /// The tree of the server connections, their models and projects.
        /// </summary>
        public VisualNodesTreeControl Tree
        {
            get { return m_Tree; }
        }

        /// <summary>
        /// The entries of the node's context menu: one for each server action written for its object, enabled where
        /// the action may run on it; choosing one runs the action on the object.
        /// </summary>
        public List<ToolStripMenuItem> GetMenuItems(NodeBase node)
        {
            string[] ids = node?.Tag is ServerEntity ? s_EntityActionIds
                : node?.Tag is ServerModel ? s_ModelActionIds
                : node?.Tag is ServerProjectModel ? s_ProjectActionIds
                : new string[0];
            ActionManager actionManager = ApplicationBase.Instance.ActionManager;
            var items = new List<ToolStripMenuItem>();
            foreach (ActionBase action in ids.Select(id => actionManager.Find(ServerActionsId + id)).Where(action => action != null))
            {
                object target = node.Tag;
                var item = new ToolStripMenuItem(action.Text) { Enabled = action.IsAllowedToRun(target) };
                item.Click += (sender, e) => action.Execute(target);
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Lists the server connections there are now and follows those added and removed.
        /// </summary>
        protected override void OnOpen(FormOpenEventArgs e)
        {
            base.OnOpen(e);
            if (m_Listening)
            {
                return;
            }
            m_Listening = true;
            ServerModelManager.Instance.ServerEntityAdded += ServerEntityAdded;
            ServerModelManager.Instance.ServerEntityRemoved += ServerEntityRemoved;
            ServerModelManager.Instance.LoadServerEntities();
        }

        protected override void OnClose()
        {
            if (!m_Listening)
            {
                return;
            }
            m_Listening = false;
            ServerModelManager.Instance.ServerEntityAdded -= ServerEntityAdded;
            ServerModelManager.Instance.ServerEntityRemoved -= ServerEntityRemoved;
            foreach (NodeBase node in m_Tree.Rows.Cast<GridRow>().Select(m_Tree.GetRowNode).ToList())
            {
                m_Tree.RemoveRootObject(node.Tag);
            }
            base.OnClose();
        }

        private void ServerEntityAdded(object sender, ServerEntityEventArgs e)
        {
            m_Tree.AddRootObject(e.ServerEntity);
        }

        private void ServerEntityRemoved(object sender, ServerEntityEventArgs e)
        {
            m_Tree.RemoveRootObject(e.ServerEntity);
        }

        private void ContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip menu = m_Tree.ContextMenuStrip;
            menu.Items.Clear();
            NodeBase node = m_Tree.GetRowNode(m_Tree.SelectedElements.OfType<GridRow>().FirstOrDefault());
            menu.Items.AddRange(GetMenuItems(node).ToArray<ToolStripItem>());
            e.Cancel = menu.Items.Count == 0;
        }
    }
}
