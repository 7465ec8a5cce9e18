// Stands in for Divelements SandGrid: the data of the event that picks the editor of a cell.
using System;

namespace Divelements.SandGrid
{
    public delegate void GridChooseEditorEventHandler(object sender, GridChooseEditorEventArgs e);

    /// <summary>The cell about to be edited and the type of editor control to edit it with.</summary>
    public class GridChooseEditorEventArgs : EventArgs
    {
        public GridChooseEditorEventArgs(GridRow row, GridColumn column, Type editorType)
        {
            Row = row;
            Column = column;
            EditorType = editorType;
        }

        public GridRow Row { get; }

        public GridColumn Column { get; }

        /// <summary>A control type that implements <see cref="IGridCellEditor"/>.</summary>
        public Type EditorType { get; set; }
    }
}
