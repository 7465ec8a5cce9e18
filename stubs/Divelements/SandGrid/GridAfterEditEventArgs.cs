// Stands in for Divelements SandGrid: the data of the event raised when a cell edit ends.
using System;

namespace Divelements.SandGrid
{
    public delegate void GridAfterEditEventHandler(object sender, GridAfterEditEventArgs e);

    /// <summary>The edited cell and its new value; Cancel keeps the old value.</summary>
    public class GridAfterEditEventArgs : EventArgs
    {
        public GridAfterEditEventArgs(GridRow row, GridColumn column, object value)
        {
            Row = row;
            Column = column;
            Value = value;
        }

        public GridRow Row { get; }

        public GridColumn Column { get; }

        public object Value { get; set; }

        public bool Cancel { get; set; }
    }
}
