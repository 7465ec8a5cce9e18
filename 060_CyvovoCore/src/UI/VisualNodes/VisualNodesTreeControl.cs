using Divelements.SandGrid;

namespace Cyvovo.Core.UI.VisualNodes
{
    /// <summary>
    /// A tree grid of visual nodes: each row holds the node it shows in its tag, built by <see cref="NodeFactory"/>.
    /// </summary>
    public class VisualNodesTreeControl : Divelements.SandGrid.SandGrid
    {
        private int m_DesiredNodeHeight = 18;

        /// <summary>
        /// Constructor
        /// </summary>
        public VisualNodesTreeControl()
        {
            NodeFactory = new NodeFactory();
        }

        /// <summary>
        /// The factory with the builders of this tree's nodes.
        /// </summary>
        public NodeFactory NodeFactory { get; }

        /// <summary>
        /// The height of a row.
        /// </summary>
        public virtual int DesiredNodeHeight
        {
            get { return m_DesiredNodeHeight; }
            set { m_DesiredNodeHeight = value; }
        }

        /// <summary>
        /// The node a row shows.
        /// </summary>
        public NodeBase GetRowNode(GridRow row)
        {
            return row == null ? null : row.Tag as NodeBase;
        }
    }
}
