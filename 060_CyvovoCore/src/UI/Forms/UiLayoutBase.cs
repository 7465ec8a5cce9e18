using System.Drawing;

namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// A part of the window layout (read from the layout file): views, windows or a split of
    /// other parts, with the size it takes.
    /// </summary>
    public abstract class UiLayoutBase
    {
        public Size Size { get; set; }
    }
}
