using System;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.UI.ExplorerView.Nodes;

namespace Cyvovo.Novapoint.Core.UI.ExplorerView.Builders
{
    /// <summary>
    /// Builder that builds the node of an open model
    /// </summary>
    public class QuadriModelBuilder : NodeBuilderBase
    {
        /// <summary>
        /// Builds the node, or null for an object that is not a model
        /// </summary>
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            return CanBuildObject(obj) ? new QuadriModelNode((QuadriModel)obj) : null;
        }

        /// <summary>
        /// Support only for models
        /// </summary>
        public override Type ObjectType
        {
            get { return typeof(QuadriModel); }
        }
    }
}
