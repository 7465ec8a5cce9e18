using System;
using System.Collections.Generic;

namespace Cyvovo.Core.UI.VisualNodes
{
    /// <summary>
    /// Builds the child nodes of the nodes whose object is of <see cref="ParentType"/>. While the children of a
    /// parent are shown, the builder listens to the parent (<see cref="RegisterParentEventHandlers"/>) and adds or
    /// removes children through <see cref="Factory"/>.
    /// </summary>
    public abstract class NodeChildBuilderBase
    {
        /// <summary>
        /// The factory the builder is registered in.
        /// </summary>
        public NodeFactory Factory { get; internal set; }

        /// <summary>
        /// Builds the child nodes of the parent object.
        /// </summary>
        public abstract ICollection<NodeBase> BuildAll(object parent, NodeFactory factory);

        /// <summary>
        /// The type of parent objects the builder builds children for.
        /// </summary>
        public abstract Type ParentType { get; }

        /// <summary>
        /// True when the parent object has children of this builder.
        /// </summary>
        public abstract bool HasChildren(object parent, NodeFactory factory);

        /// <summary>
        /// Starts listening to the parent object once its children are built.
        /// </summary>
        protected virtual void RegisterParentEventHandlers(object parent)
        {
        }

        /// <summary>
        /// Stops listening to the parent object when its node is torn down.
        /// </summary>
        protected virtual void UnregisterParentEventHandlers(object parent)
        {
        }

        internal void Attach(object parent)
        {
            RegisterParentEventHandlers(parent);
        }

        internal void Detach(object parent)
        {
            UnregisterParentEventHandlers(parent);
        }
    }
}
