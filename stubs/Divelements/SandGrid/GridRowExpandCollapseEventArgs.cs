// Stands in for Divelements SandGrid: the data of the expand and collapse events of a row.
using System;

namespace Divelements.SandGrid
{
    public delegate void GridRowExpandCollapseEventHandler(object sender, GridRowExpandCollapseEventArgs e);

    /// <summary>The row that expands or collapses; before the change, Cancel keeps it as it is.</summary>
    public class GridRowExpandCollapseEventArgs : EventArgs
    {
        public GridRowExpandCollapseEventArgs(GridRow row)
        {
            Row = row;
        }

        public GridRow Row { get; }

        public bool Cancel { get; set; }
    }
}
