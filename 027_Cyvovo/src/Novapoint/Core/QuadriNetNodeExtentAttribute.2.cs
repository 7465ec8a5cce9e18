#nullable disable annotations

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriNetNodeExtentAttribute: the node the extent refers to.
    /// </summary>
    public partial class QuadriNetNodeExtentAttribute
    {
        /// <summary>
        /// The node the extent refers to, or null.
        /// </summary>
        public QuadriNetNode NetNode
        {
            get
            {
                nvdb.NetElementData netElement;
                int nodeId = NativeAttribute.NetElementId;
                if (0 == nodeId || !Project.NativeData.NetElements.TryGetValue(nodeId, out netElement) || !netElement.IsNode)
                {
                    return null;
                }
                return new QuadriNetNode(Model, Project, nodeId);
            }
            set
            {
                NativeAttribute.NetElementId = null == value ? 0 : value.NetElementId;
                MarkChanged();
            }
        }

        /// <summary>
        /// The node the extent refers to.
        /// </summary>
        public override object GetValue()
        {
            return NetNode;
        }

        /// <summary>
        /// Places the extent on a node (a <see cref="QuadriNetNode"/>).
        /// </summary>
        public override void SetValue(object value)
        {
            NetNode = (QuadriNetNode)value;
        }

        public override bool IsInLockSection()
        {
            return Project.IsInLockSection(NativeAttribute.NetElementId, 0.0, 0.0);
        }
    }
}
