using System;

namespace Cyvovo.Core.UI.VisualNodes
{
    /// <summary>
    /// The node a <see cref="NodeFactory"/> event is about.
    /// </summary>
    public class NodeEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NodeEventArgs(NodeBase node)
        {
            Node = node;
        }

        /// <summary>
        /// The node.
        /// </summary>
        public NodeBase Node { get; }

        /// <summary>
        /// The parent the node was removed from.
        /// </summary>
        public NodeBase Parent { get; set; }
    }
}
