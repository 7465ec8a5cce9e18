using System.Drawing;

namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// A place of the main window (a dock side, floating, or the client area) and the layout of
    /// what it holds.
    /// </summary>
    public abstract class UiLayoutContainerBase
    {
        public UiDockStyle DockStyle { get; set; }

        public Size Size { get; set; }

        /// <summary>
        /// The position of a floating container.
        /// </summary>
        public Point Location { get; set; }

        /// <summary>
        /// What the container holds, split as the layout file says.
        /// </summary>
        public UiSplitLayout Layout { get; } = new UiSplitLayout();
    }
}
