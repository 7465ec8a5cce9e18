using System;
using Divelements.SandGrid;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// Asks for the tool tip of a grid row button in a given row; it starts as the button's own text.
    /// </summary>
    public class GridRowButtonToolTipTextNeededEventArgs : EventArgs
    {
        public GridRowButtonToolTipTextNeededEventArgs(GridRow gridRow, string toolTipText)
        {
            GridRow = gridRow;
            ToolTipText = toolTipText;
        }

        public GridRow GridRow { get; }

        public string ToolTipText { get; set; }
    }
}
