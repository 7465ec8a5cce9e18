using System;
using System.Drawing;
using Divelements.SandGrid;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// A button drawn in each row of a button column (<see cref="ButtonGridColumnBase"/>). A click
    /// tells in which row it was pressed.
    /// </summary>
    public class GridRowButton
    {
        /// <summary>The image as the button normally looks.</summary>
        public Image NormalImage { get; set; }

        /// <summary>The image while the mouse is over the button.</summary>
        public Image HotImage { get; set; }

        /// <summary>The image while the button is pressed.</summary>
        public Image PressedImage { get; set; }

        /// <summary>The space the button takes in the row.</summary>
        public Size Size { get; set; }

        /// <summary>The tool tip of the button; a row may change it through <see cref="ToolTipTextNeeded"/>.</summary>
        public string ToolTipText { get; set; }

        /// <summary>Raised when the button is clicked in a row.</summary>
        public event EventHandler<GridRowButtonClickEventArgs> Click;

        /// <summary>Raised to let the tool tip depend on the row the button is in.</summary>
        public event EventHandler<GridRowButtonToolTipTextNeededEventArgs> ToolTipTextNeeded;

        /// <summary>Clicks the button in a row.</summary>
        public void PerformClick(GridRow gridRow)
        {
            Click?.Invoke(this, new GridRowButtonClickEventArgs(gridRow));
        }

        /// <summary>The tool tip of the button in a row.</summary>
        public string GetToolTipText(GridRow gridRow)
        {
            var args = new GridRowButtonToolTipTextNeededEventArgs(gridRow, ToolTipText);
            ToolTipTextNeeded?.Invoke(this, args);
            return args.ToolTipText;
        }
    }
}
