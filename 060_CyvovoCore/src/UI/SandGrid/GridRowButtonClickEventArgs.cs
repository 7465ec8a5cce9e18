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
            GridRow = gridRow;
        }

        public GridRow GridRow { get; }
    }
}
