using System;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.Server.UI;

namespace Cyvovo.Beldalio.Core.UI.ServerExplorerView.Nodes
{
    /// <summary>
    /// Node representing servers
    /// </summary>
    public class ServersNode : Cyvovo.Core.UI.VisualNodes.NodeBase
    {
        /// <summary>
        /// Root node of the server tree; it subscribes to no manager events of its own, so changes
        /// reach it only through the base class.
        /// </summary>
        ServerModelManager m_Servers;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="servers"></param>
        public ServersNode(ServerModelManager servers)
            : base(servers)
        {
            m_Servers = servers;
        }

        /// <summary>
        /// Automatically expands servers node
        /// </summary>
        public override bool AutoExpand
        {
            get { return true; }
        }


        /// <summary>
        /// Register the event handlers
        /// </summary>
        /// <param name="tag"></param>
        protected override void RegisterEventHandlers(object tag)
        {
            base.RegisterEventHandlers(tag);
        }

        /// <summary>
        /// Unregisters the event handlers
        /// </summary>
        /// <param name="tag"></param>
        protected override void UnregisterEventHandlers(object tag)
        {
            base.UnregisterEventHandlers(tag);
        }

        /// <summary>
        /// The text used in treeview and list view
        /// </summary>
        public override string Text
        {
            get
            {
                return Resource1.Node_Servers; 
            }
            // The label is a fixed resource string, so assigned text is discarded.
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
                // Two-line tooltip: a title line, then the body text.
                string tooltip = Resource1.ServersNodeToolTipTitle + Environment.NewLine;
                tooltip += Resource1.ServersNodeToolTip;

                return tooltip;
            }
        }

        /// <summary>
        /// Render hint, no bold
        /// </summary>
        public override RenderHint RenderHint
        {
            get
            {
                return RenderHint.Default;
            }
        }


        /// <summary>
        /// Implements registration handling of images
        /// </summary>
        public override void RegisterImages()
        {
            RegisterImageKey("Quadri_BIM_Servers_16", Resource1.Quadri_BIM_Servers_16);
        }

        /// <summary>
        /// image to show for this node type, if not overridden by builder/tag
        /// </summary>
        public override string ImageKey
        {
            get { return "Quadri_BIM_Servers_16"; }
        }

    }
}
