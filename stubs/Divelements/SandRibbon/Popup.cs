// Stands in for Divelements SandRibbon: the content of a drop-down: widgets in a column.
using System.Drawing;
using System.Linq;

namespace Divelements.SandRibbon
{
    /// <summary>The widgets a button drops down, laid out in a column.</summary>
    public class Popup : StripLayout
    {
        public Popup()
            : base(LayoutDirection.Vertical)
        {
            Padding = new WidgetEdges(2);
        }

        /// <summary>The gallery that takes the space when the popup is resized.</summary>
        public Gallery ResizableGallery { get; set; }

        public PopupResizeType ResizeType { get; set; }

        /// <summary>The smallest size the popup is shown at.</summary>
        public Size MinimumViewportSize { get; set; }

        public PopupAnimation PopupAnimation { get; set; }

        public PopupAnimation HideAnimation { get; set; }
    }
}
