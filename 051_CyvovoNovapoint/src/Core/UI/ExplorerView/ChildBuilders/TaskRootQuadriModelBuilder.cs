using System;
using System.Collections.Generic;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.UI.ExplorerView.ChildBuilders
{
    /// <summary>
    /// Child builder for a model's child: the root folder of its task tree
    /// </summary>
    public class TaskRootQuadriModelBuilder : NodeChildBuilderBase
    {
        /// <summary>
        /// Returns the node of the model's root task folder
        /// </summary>
        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            var result = new List<NodeBase>();
            ITaskFolder root = (parent as QuadriModel)?.TaskRoot;
            if (root != null)
            {
                result.Add(factory.Build(root));
            }
            return result;
        }

        /// <summary>
        /// Support only for a model as parent
        /// </summary>
        public override Type ParentType
        {
            get { return typeof(QuadriModel); }
        }

        /// <summary>
        /// A model has its task tree's root folder
        /// </summary>
        public override bool HasChildren(object parent, NodeFactory factory)
        {
            return (parent as QuadriModel)?.TaskRoot != null;
        }
    }
}
