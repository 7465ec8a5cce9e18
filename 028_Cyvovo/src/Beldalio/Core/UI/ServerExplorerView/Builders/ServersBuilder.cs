using System;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.Server.UI;
using Cyvovo.Beldalio.Core.UI.ServerExplorerView.Nodes;

namespace Cyvovo.Beldalio.Core.UI.ServerExplorerView.Builders
{
    /// <summary>
    /// Builder that builds the node for a Servers
    /// </summary>
    public class ServersBuilder : NodeBuilderBase
    {
        /// <summary>
        /// Builds the node
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            // Any object that is not a ServerModelManager gives null.
            if (CanBuildObject(obj))
            {
                return new ServersNode(obj as ServerModelManager);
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
            return (obj is ServerModelManager);
        }

        /// <summary>
        /// The type of objects this builder can build node adapters for.
        /// </summary>
        public override Type ObjectType
        {
            get { return typeof(ServerModelManager); }
        }
    }
}
