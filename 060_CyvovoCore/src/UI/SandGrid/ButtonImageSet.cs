using System.Drawing;

namespace Cyvovo.Core.UI.SandGrid
{
    /// <summary>
    /// The images of a button drawn in a grid row: as it normally looks, while the mouse is over
    /// it, and while it is pressed. Any of them may be null (nothing drawn).
    /// </summary>
    public class ButtonImageSet
    {
        public ButtonImageSet(Image normalImage, Image hotImage, Image pressedImage)
        {
            NormalImage = normalImage;
            HotImage = hotImage;
            PressedImage = pressedImage;
        }

        public Image NormalImage { get; }

        public Image HotImage { get; }

        public Image PressedImage { get; }

        /// <summary>
        /// The tool tip of the button; null for none.
        /// </summary>
        public string TooltipText { get; set; }
    }
}
