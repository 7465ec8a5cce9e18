// Stands in for Divelements SandGrid: the data of the check events of a row.
using System;

namespace Divelements.SandGrid
{
    public delegate void GridRowCheckEventHandler(object sender, GridRowCheckEventArgs e);

    /// <summary>The row whose check box changes; before the change, Cancel keeps it as it is.</summary>
    public class GridRowCheckEventArgs : EventArgs
    {
        public GridRowCheckEventArgs(GridRow row)
        {
            Row = row;
        }

        public GridRow Row { get; }

        public bool Cancel { get; set; }
    }
}
