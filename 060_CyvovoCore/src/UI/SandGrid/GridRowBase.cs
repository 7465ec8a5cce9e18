using Divelements.SandGrid;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// Base of the rows of the program's grids.
    /// </summary>
    public class GridRowBase : GridRow
    {
    }
}
