// Stands in for Divelements SandGrid: the cells of a row.
namespace Divelements.SandGrid
{
    /// <summary>
    /// The cells of a row, in column order; each added cell learns its row.
    /// </summary>
    public class GridCellCollection : OwnedCollection<GridCell>
    {
        private readonly GridRow m_Row;

        internal GridCellCollection(GridRow row)
        {
            m_Row = row;
        }

        internal override void Attach(GridCell item)
        {
            item.ParentRow = m_Row;
        }

        internal override void Detach(GridCell item)
        {
            item.ParentRow = null;
        }

        internal override void Changed()
        {
            m_Row.RedrawNeeded();
        }
    }
}
