using System.Drawing;
using System.Linq;
using Divelements.SandGrid;

namespace Cyvovo.Core.UI.VisualNodes
{
    /// <summary>
    /// A tree grid of visual nodes. Each row holds the node it shows in its tag; a node's children are built by
    /// <see cref="NodeFactory"/> when its row is first expanded, and the rows follow the factory's changes.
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
            NodeFactory.NodeChanged += NodeChanged;
            NodeFactory.NodeAdded += NodeAdded;
            NodeFactory.NodeRemoved += NodeRemoved;
            Columns.Add(new GridColumn { AutoSize = ColumnAutoSizeMode.Spring });
            ShowColumnHeaders = false;
            BeforeExpand += RowBeforeExpand;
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
        /// Shows the node of the object at the top of the tree; null when no builder handles the object.
        /// </summary>
        public NodeBase AddRootObject(object obj)
        {
            NodeBase node = NodeFactory.Build(obj);
            if (node != null)
            {
                AddRow(Rows, Rows.Count, node);
            }
            return node;
        }

        /// <summary>
        /// Takes the node of the object off the top of the tree and tears it down.
        /// </summary>
        public void RemoveRootObject(object obj)
        {
            foreach (GridRow row in Rows.Cast<GridRow>().Where(row => GetRowNode(row).HasObject(obj)).ToList())
            {
                row.Remove();
                NodeFactory.TearDown(GetRowNode(row));
            }
        }

        /// <summary>
        /// The node a row shows.
        /// </summary>
        public NodeBase GetRowNode(GridRow row)
        {
            return row == null ? null : row.Tag as NodeBase;
        }

        private void AddRow(GridRowCollection rows, int index, NodeBase node)
        {
            var row = new GridRow(new GridCell(node.Text)) { Tag = node };
            row.ContentsUnknown = NodeFactory.HasChildren(node);
            if (!row.ContentsUnknown)
            {
                // A node without children yet follows the children added to it from now on.
                NodeFactory.BuildChildren(node);
            }
            rows.Insert(index, row);
            UpdateRow(row);
            if (node.AutoExpand && row.HasRows)
            {
                row.Expanded = true;
            }
        }

        private void UpdateRow(GridRow row)
        {
            NodeBase node = GetRowNode(row);
            GridCell cell = row.Cells[0];
            cell.Text = node.Text;
            cell.Image = NodeBase.GetImage(row.Selected ? node.SelectedImageKey : node.ImageKey);
            row.ForeColor = node.ForeColor;
            row.Font = node.RenderHint == RenderHint.Bold ? new Font(Font, FontStyle.Bold) : null;
            row.Height = DesiredNodeHeight;
            foreach (GridRow child in row.NestedRows)
            {
                UpdateRow(child);
            }
        }

        private void RowBeforeExpand(object sender, GridRowExpandCollapseEventArgs e)
        {
            NodeBase node = GetRowNode(e.Row);
            if (node == null || !e.Row.ContentsUnknown)
            {
                return;
            }
            e.Row.ContentsUnknown = false;
            foreach (NodeBase child in NodeFactory.BuildChildren(node))
            {
                AddRow(e.Row.NestedRows, e.Row.NestedRows.Count, child);
            }
        }

        private void NodeChanged(object sender, NodeEventArgs e)
        {
            GridRow row = FindRow(Rows, e.Node);
            if (row != null)
            {
                UpdateRow(row);
            }
        }

        private void NodeAdded(object sender, NodeEventArgs e)
        {
            GridRow parentRow = FindRow(Rows, e.Node.Parent);
            if (parentRow == null || parentRow.ContentsUnknown)
            {
                return;
            }
            AddRow(parentRow.NestedRows, e.Node.Parent.Children.IndexOf(e.Node), e.Node);
            if (e.Node.Parent.AutoExpandOnChildAdded)
            {
                parentRow.Expanded = true;
            }
        }

        private void NodeRemoved(object sender, NodeEventArgs e)
        {
            GridRow row = FindRow(Rows, e.Node);
            if (row != null)
            {
                row.Remove();
            }
        }

        private static GridRow FindRow(GridRowCollection rows, NodeBase node)
        {
            foreach (GridRow row in rows)
            {
                if (row.Tag == node)
                {
                    return row;
                }
                GridRow found = FindRow(row.NestedRows, node);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
