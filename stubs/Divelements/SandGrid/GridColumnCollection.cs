// Stands in for Divelements SandGrid: the columns of an inner grid.
namespace Divelements.SandGrid
{
    /// <summary>
    /// The columns of an inner grid, in display order; each added column learns its grid.
    /// </summary>
    public class GridColumnCollection : OwnedCollection<GridColumn>
    {
        private readonly InnerGrid m_Grid;

        internal GridColumnCollection(InnerGrid grid)
        {
            m_Grid = grid;
        }

        internal override void Attach(GridColumn item)
        {
            item.OwnerGrid = m_Grid;
        }

        internal override void Detach(GridColumn item)
        {
            if (m_Grid.SortColumn == item)
                m_Grid.SortColumn = null;
            item.OwnerGrid = null;
        }

        internal override void Changed()
        {
            m_Grid.Changed();
        }
    }
}
