using System;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.Server.UI;

namespace Cyvovo.Beldalio.Core.UI.ServerExplorerView.Nodes
{
    /// <summary>
    /// Tree node for one project of a server model, labelled by the project's task type.
    /// </summary>
    public class ServerProjectNode : Cyvovo.Core.UI.VisualNodes.NodeBase
    {
        /// <summary>
        /// Null when the node was built from a non-ServerProjectModel tag.
        /// </summary>
        ServerProjectModel m_ServerProject;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serverProject"></param>
        public ServerProjectNode(ServerProjectModel serverProject)
            : base(serverProject)
        {
            m_ServerProject = serverProject;
        }

        /// <summary>
        /// A project node is not expanded automatically
        /// </summary>
        public override bool AutoExpand
        {
            get { return false; }
        }

        /// <summary>
        /// Event handler for changing property value
        /// </summary>
        /// <param name="tag"></param>
        protected override void RegisterEventHandlers(object tag)
        {
            base.RegisterEventHandlers(tag);
            ServerProjectModel serverProject = tag as ServerProjectModel;
            if (serverProject == null)
            {
                return;
            }
            serverProject.Changed += new EventHandler(ServerProjectChangedHandler);
        }

        /// <summary>
        /// Event handler for changing property value
        /// </summary>
        /// <param name="tag"></param>
        protected override void UnregisterEventHandlers(object tag)
        {
            base.UnregisterEventHandlers(tag);
            ServerProjectModel serverProject = tag as ServerProjectModel;
            if (serverProject == null)
            {
                return;
            }
            serverProject.Changed -= new EventHandler(ServerProjectChangedHandler);
        }

        /// <summary>
        /// Notifies the node a server project has been changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServerProjectChangedHandler(object sender, EventArgs e)
        {
            NotifyChanged();
        }

        /// <summary>
        /// The text used in treeview and list view
        /// </summary>
        public override string Text
        {
            get
            {
                // A project without a task type shows an empty label and tooltip.
                if (m_ServerProject != null && m_ServerProject.TaskType != null)
                {
                    return m_ServerProject.TaskType.Name;
                }
                return "";
            }
            // The label is derived from the task type, so assigned text is discarded.
            set
            {
            }
        }

        /// <summary>
        /// The tooltip used in treeview and list view
        /// </summary>
        public override string ToolTip
        {
            get
            {
                string tooltip = "";
                if (m_ServerProject != null && m_ServerProject.TaskType != null)
                {
                    tooltip = m_ServerProject.TaskType.Description;
                }

                return tooltip;
            }
        }

        /// <summary>
        /// A project node supports the default action
        /// </summary>
        protected override bool SupportsDefaultAction
        {
            // Unlike model and servers nodes, a project node offers the default action.
            get { return true; }
        }

        /// <summary>
        /// Bold if active
        /// </summary>
        public override RenderHint RenderHint
        {
            get
            {
                // This reads m_ServerProject without a null check, unlike Text and ToolTip.
                if (m_ServerProject.IsActive)
                {
                    return RenderHint.Bold;
                }
                return RenderHint.Default;
            }
        }

        /// <summary>
        /// Implements registration handling of images
        /// </summary>
        public override void RegisterImages()
        {
            RegisterImageKey("Quadri_BIM_Project", Resource1.Quadri_BIM_Project);
        }

        /// <summary>
        /// image to show for this node type, if not overridden by builder/tag
        /// </summary>
        public override string ImageKey
        {
            get
            {
                return "Quadri_BIM_Project";
            }
        }

    }
}
