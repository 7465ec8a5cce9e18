using System;

namespace Cyvovo.Core.UI.VisualNodes
{
    /// <summary>
    /// Builds the visual node of one kind of object. Builders are registered in a <see cref="NodeFactory"/>,
    /// which asks each in turn whether it can build a node for an object.
    /// </summary>
    public abstract class NodeBuilderBase
    {
        /// <summary>
        /// Builds the node for the object, or null when the builder does not handle it.
        /// </summary>
        public abstract NodeBase Build(object obj, NodeFactory factory);

        /// <summary>
        /// True when the builder builds nodes for the object.
        /// </summary>
        public virtual bool CanBuildObject(object obj)
        {
            return ObjectType.IsInstanceOfType(obj);
        }

        /// <summary>
        /// The type of objects the builder builds nodes for.
        /// </summary>
        public abstract Type ObjectType { get; }
    }
}
