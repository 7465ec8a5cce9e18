// Stands in for Divelements SandGrid: a column of check boxes.
namespace Divelements.SandGrid.Specialized
{
    /// <summary>A narrow column whose cells are check boxes.</summary>
    public class GridCheckBoxColumn : GridColumn
    {
        public GridCheckBoxColumn()
        {
            Width = 20;
            AutoSortType = ColumnAutoSortType.None;
        }

        public GridCheckBoxColumn(string headerText)
            : this()
        {
            HeaderText = headerText;
        }
    }
}
