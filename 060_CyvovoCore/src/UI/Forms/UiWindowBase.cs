using System.Drawing;

namespace Cyvovo.Core.UI.Forms
{
    /// <summary>
    /// A window: a document of the main window's client area, made from its window definition;
    /// several of one kind may be open.
    /// </summary>
    public class UiWindowBase : UiFormBase
    {
        public UiWindowBase()
        {
            TopLevel = false;
        }

        /// <summary>
        /// Draws the window as it is shown, with its controls, into the given part of the bitmap
        /// (e.g. for a thumbnail or a picture of the view).
        /// </summary>
        public virtual void DrawToBitmapCustom(Bitmap bitmap, Rectangle targetBounds)
        {
            DrawToBitmap(bitmap, targetBounds);
        }
    }
}
