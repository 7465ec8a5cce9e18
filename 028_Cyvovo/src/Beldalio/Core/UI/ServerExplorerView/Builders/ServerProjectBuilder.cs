using System;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.Server.UI;
using Cyvovo.Beldalio.Core.UI.ServerExplorerView.Nodes;

namespace Cyvovo.Beldalio.Core.UI.ServerExplorerView.Builders
{
    /// <summary>
    /// Builder that builds the node for a ServerProjectModel
    /// </summary>
    public class ServerProjectBuilder : NodeBuilderBase
    {
        /// <summary>
        /// Builds the node
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            // Any object that is not a ServerProjectModel gives null, which the child builders
            // filter out.
            if (CanBuildObject(obj))
            {
                return new ServerProjectNode(obj as ServerProjectModel);
            }

            return null;
        }

        /// <summary>
        /// Specifies what type of objects the builder can build nodes for.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool CanBuildObject(object obj)
        {
            return (obj is ServerProjectModel);
        }

        /// <summary>
        /// The type of objects this builder can build node adapters for.
        /// </summary>
        public override Type ObjectType
        {
            get { return typeof(ServerProjectModel); }
        }
    }
}
