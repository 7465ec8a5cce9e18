using System;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.UI.ExplorerView.Nodes;

namespace Cyvovo.Novapoint.Core.UI.ExplorerView.Builders
{
    /// <summary>
    /// Builder that builds the node of a task folder or task
    /// </summary>
    public class TaskTypeBuilder : NodeBuilderBase
    {
        /// <summary>
        /// Builds the node, or null for an object that is no task folder or task
        /// </summary>
        public override NodeBase Build(object obj, NodeFactory factory)
        {
            return CanBuildObject(obj) ? new TaskTypeNode((ITaskType)obj) : null;
        }

        /// <summary>
        /// Support only for task folders and tasks
        /// </summary>
        public override Type ObjectType
        {
            get { return typeof(ITaskType); }
        }
    }
}
