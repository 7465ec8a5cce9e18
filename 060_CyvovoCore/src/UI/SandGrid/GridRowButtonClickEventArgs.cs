using System;
using Divelements.SandGrid;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// Tells in which row a button of a grid row was clicked.
    /// </summary>
    public class GridRowButtonClickEventArgs : EventArgs
    {
        public GridRowButtonClickEventArgs(GridRow gridRow)
        {
            GridRow = gridRow as GridRowBase;
        }

        /// <summary>The row the button was clicked in (the program's grids hold rows of <see cref="GridRowBase"/>).</summary>
        public GridRowBase GridRow { get; }
    }
}
