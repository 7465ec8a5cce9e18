using Divelements.SandGrid;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// A row that edits its cells itself: the grid hands it the choice of editor and the start and
    /// end of each edit of its cells.
    /// </summary>
    public interface ICustomEditGridRow
    {
        void ChooseEditor(GridBase grid, GridChooseEditorEventArgs e);

        void BeforeEdit(GridBase grid, GridBeforeEditEventArgs e);

        void AfterEdit(GridBase grid, GridAfterEditEventArgs e);

        /// <summary>The column whose cell is edited when the row is edited without naming a column.</summary>
        GridColumn GetDefaultEditColumn();
    }
}
