// Stands in for Divelements SandGrid: the data of the event raised before a cell is edited.
using System;

namespace Divelements.SandGrid
{
    public delegate void GridBeforeEditEventHandler(object sender, GridBeforeEditEventArgs e);

    /// <summary>The cell about to be edited and its editor; Cancel keeps the cell from editing.</summary>
    public class GridBeforeEditEventArgs : EventArgs
    {
        public GridBeforeEditEventArgs(GridRow row, GridColumn column, IGridCellEditor editor)
        {
            Row = row;
            Column = column;
            Editor = editor;
        }

        public GridRow Row { get; }

        public GridColumn Column { get; }

        public IGridCellEditor Editor { get; }

        public bool Cancel { get; set; }
    }
}
