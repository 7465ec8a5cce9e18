using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.Server.UI;

namespace Cyvovo.Beldalio.Core.UI.ServerExplorerView.ChildBuilders
{
    /// <summary>
    /// Child builder for Server Model children
    /// </summary>
    public class ServerModelsServerProjectBuilder : NodeChildBuilderBase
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

            ServerModel serverModel = parent as ServerModel;
            if (serverModel == null)
            {
                return result;
            }
            ReadOnlyCollection<ServerProjectModel> serverProjects = serverModel.ServerProjects;
            // Projects for which the factory builds no node (null) are dropped instead of added as
            // empty entries.
            result.AddRange(serverProjects.Select(new Func<ServerProjectModel, NodeBase>(factory.Build)).Where(node => node != null));

            return result;
        }

        /// <summary>
        /// Support only for server model as parent
        /// </summary>
        public override Type ParentType
        {
            get { return typeof(ServerModel); }
        }

        /// <summary>
        /// Child builder only has children if there are builders for the server projects
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        public override bool HasChildren(object parent, NodeFactory factory)
        {
            ServerModel serverModel = parent as ServerModel;
            if (serverModel!=null && factory!=null)
            {
                // True as soon as one project has a builder; an empty project list or a null
                // factory gives false.
                return serverModel.ServerProjects.Cast<ServerProjectModel>().Select(serverProject => factory.FindBuilder(serverProject))
                    .Any(builder => builder != null);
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
