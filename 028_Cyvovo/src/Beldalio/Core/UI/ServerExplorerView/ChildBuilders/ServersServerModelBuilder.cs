using System;
using System.Collections.Generic;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.Server.UI;

namespace Cyvovo.Beldalio.Core.UI.ServerExplorerView.ChildBuilders
{
    /// <summary>
    /// Child builder for Servers children
    /// </summary>
    public class ServersServerModelBuilder : NodeChildBuilderBase
    {
        /// <summary>
        /// Returns the nodes
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            List<NodeBase> result = new List<NodeBase>();

            ServerModelManager servers = parent as ServerModelManager;
            if (servers == null)
            {
                return result;
            }

            // Servers that no builder handles yield null and are skipped.
            foreach (ServerModel server in servers.ServerModels)
            {
                NodeBase node = factory.Build(server);
                if (node != null)
                {
                    result.Add(node);
                }
            }

            return result;
        }

        /// <summary>
        /// Support only for servers as parent
        /// </summary>
        public override Type ParentType
        {
            get { return typeof(ServerModelManager); }
        }

        /// <summary>
        /// Child builder only has children if there are builders for the server models
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        public override bool HasChildren(object parent, NodeFactory factory)
        {
            ServerModelManager servers = parent as ServerModelManager;
            if (servers!=null && factory!=null)
            {
                // Stops at the first server with a builder, so the answer does not depend on later
                // servers.
                foreach (ServerModel serverModel in servers.ServerModels)
                {
                    NodeBuilderBase builder = factory.FindBuilder(serverModel);
                    if (builder != null)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Registers event handlers
        /// </summary>
        /// <param name="parent"></param>
        protected override void RegisterParentEventHandlers(object parent)
        {
            base.RegisterParentEventHandlers(parent);
        }


        /// <summary>
        /// Unregisters event handlers
        /// </summary>
        /// <param name="parent"></param>
        protected override void UnregisterParentEventHandlers(object parent)
        {
            base.UnregisterParentEventHandlers(parent);
        }

    }
}
