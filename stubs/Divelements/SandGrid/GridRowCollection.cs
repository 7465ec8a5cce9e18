// Stands in for Divelements SandGrid: the rows of an inner grid or the nested rows of a row.
namespace Divelements.SandGrid
{
    /// <summary>
    /// A list of rows. The rows of an inner grid belong to that grid; the nested rows of a row
    /// belong to the row's grid, one level down.
    /// </summary>
    public class GridRowCollection : OwnedCollection<GridRow>
    {
        private readonly InnerGrid m_Grid;
        private readonly GridRow m_ParentRow;

        internal GridRowCollection(InnerGrid grid, GridRow parentRow)
        {
            m_Grid = grid;
            m_ParentRow = parentRow;
        }

        private InnerGrid Grid
        {
            get { return m_Grid ?? m_ParentRow.OwnerGrid; }
        }

        internal override void Attach(GridRow item)
        {
            item.ParentRow = m_ParentRow;
            item.OwnerGrid = Grid;
        }

        internal override void Detach(GridRow item)
        {
            Grid?.Host?.ForgetElement(item);
            item.ParentRow = null;
            item.OwnerGrid = null;
        }

        internal override void Changed()
        {
            Grid?.Changed();
        }
    }
}
