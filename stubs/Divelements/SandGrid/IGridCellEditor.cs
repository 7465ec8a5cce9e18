// Stands in for Divelements SandGrid: what a control must offer to edit a cell in place.
using System;
using System.Windows.Forms;

namespace Divelements.SandGrid
{
    /// <summary>
    /// A control that edits one cell: the grid places it over the cell, hands it the value,
    /// starts it, and reads the value back when the edit ends.
    /// </summary>
    public interface IGridCellEditor
    {
        void InitializeContext(SandGridBase grid, GridRow row, GridColumn column);

        void StartEdit(bool selectAll);

        object EditorValue { get; set; }

        BorderStyle HostBorderStyle { get; }

        Type DesiredType { get; }

        /// <summary>The editor's height, or 0 to take the cell's.</summary>
        int FixedHeight { get; }
    }
}
