using System;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.Server.UI;

namespace Cyvovo.Beldalio.Core.UI.ServerExplorerView.Nodes
{
    /// <summary>
    /// Node representing server model
    /// </summary>
    public class ServerModelNode : Cyvovo.Core.UI.VisualNodes.NodeBase
    {
        /// <summary>
        /// Kept alongside the base tag so the display properties can read the model without
        /// casting; null when the node was built from a non-ServerModel.
        /// </summary>
        ServerModel m_ServerModel;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serverModel"></param>
        public ServerModelNode(ServerModel serverModel)
            : base(serverModel)
        {
            m_ServerModel = serverModel;
        }

        /// <summary>
        /// Automatically expands Server model node
        /// </summary>
        public override bool AutoExpand
        {
            get { return true; }
        }


        /// <summary>
        /// Event handler for changing property value
        /// </summary>
        /// <param name="tag"></param>
        protected override void RegisterEventHandlers(object tag)
        {
            base.RegisterEventHandlers(tag);
            // A tag of another type is ignored, so the node then never subscribes to change
            // events.
            ServerModel serverModel = tag as ServerModel;
            if (serverModel == null)
            {
                return;
            }
            // Each Changed raised by the model refreshes this node through NotifyChanged.
            serverModel.Changed += new EventHandler(ServerModelChangedHandler);
        }

        /// <summary>
        /// Event handler for changing property value
        /// </summary>
        /// <param name="tag"></param>
        protected override void UnregisterEventHandlers(object tag)
        {
            base.UnregisterEventHandlers(tag);
            ServerModel serverModel = tag as ServerModel;
            if (serverModel == null)
            {
                return;
            }
            // Removing a freshly created delegate works because delegate equality compares target
            // and method, so this undoes the subscription above.
            serverModel.Changed -= new EventHandler(ServerModelChangedHandler);
        }

        /// <summary>
        /// Notifies the node a server model has been changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ServerModelChangedHandler(object sender, EventArgs e)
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
                if (m_ServerModel != null)
                {
                    string modelText = m_ServerModel.ServerName;
                    // An empty model name shows the server name alone, for example "Srv"; a name
                    // gives "Srv - Roads".
                    if (ModelName != "")
                    {
                        modelText += " - " + ModelName;
                    }
                    
                    // The unavailable note takes precedence over the not-connected note, so at
                    // most one suffix is added.
                    if (ModelName != "" && !m_ServerModel.ModelSchemaIsAvailable)
                    {
                        modelText += string.Format(" ({0})", Resource1.ModelConnectFormModelUnavailable);
                    }
                    else if (!m_ServerModel.HasBeenLoggedOnSuccessfullyInThisSession)
                    {
                        modelText += string.Format(" ({0})", Resource1.Logon_ServerNode_NotConnected);
                    }

                    return modelText;
                }
                // With no model the node shows an empty label.
                return "";
            }
            // The label is always derived from the model, so assigned text is discarded.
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
                if (m_ServerModel != null)
                {
                    tooltip += m_ServerModel.ServerName;
                }
                // This test is against null, not empty, so an empty model name still yields " ()"
                // in the tooltip; it also reads m_ServerModel without a null check.
                if (ModelName != null)
                {
                    tooltip = tooltip + " (" + ModelName;
                    // Comments of a single character are left out, so "Roads" plus "x" gives "Srv
                    // (Roads) server".
                    if (m_ServerModel.ModelSchemaComments.Length > 1)
                    {
                        tooltip = tooltip + ", " + m_ServerModel.ModelSchemaComments;
                    }
                    tooltip = tooltip + ")";

                    if (ModelName != "" && !m_ServerModel.ModelSchemaIsAvailable)
                    {
                        tooltip += string.Format(" {0} ", Resource1.ModelConnectFormModelUnavailable);
                    }
                }
                tooltip += " server";
                return tooltip;
            }
        }

        /// <summary>
        /// The name of the model
        /// </summary>
        public string ModelName
        {
            // Reads and writes go straight to the model, so renaming here changes the shared
            // ServerModel.
            get { return m_ServerModel.ModelName; }
            set { m_ServerModel.ModelName = value; }
        }

        /// <summary>
        /// A server model node is not a tool, just tree
        /// </summary>
        protected override bool SupportsDefaultAction
        {
            get { return false; }
        }

        /// <summary>
        /// Render hint, Bold if the server has logged on successfully during this session
        /// </summary>
        public override RenderHint RenderHint
        {
            get
            {
                if (m_ServerModel.HasBeenLoggedOnSuccessfullyInThisSession)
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
            RegisterImageKey("Quadri_BIM_Server_16", Resource1.Quadri_BIM_Server_16);
            RegisterImageKey("Quadri_BIM_ActiveServer_16", Resource1.Quadri_BIM_ActiveServer_16);
        }

        /// <summary>
        /// image to show for this node type, if not overridden by builder/tag
        /// </summary>
        public override string ImageKey
        {
            get
            {
                // The active icon needs both a successful logon this session and an available
                // schema; either one missing gives the plain server icon.
                if (m_ServerModel.HasBeenLoggedOnSuccessfullyInThisSession && m_ServerModel.ModelSchemaIsAvailable)
                {
                    return "Quadri_BIM_ActiveServer_16";
                }
                else
                {
                    return "Quadri_BIM_Server_16";
                }
            }
        }
    }
}
