// Stand-in for the Syncfusion Windows Forms grid: GridIconPaint (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Paints button icons, keyed by a transparent colour.
    /// </summary>
    public class GridIconPaint
    {
        /// <param name="resourcePrefix">The prefix of the icon images in <paramref name="assembly"/>.</param>
        public GridIconPaint(string resourcePrefix, Assembly assembly)
        {
            ResourcePrefix = resourcePrefix;
            Assembly = assembly;
        }

        public string ResourcePrefix { get; private set; }

        public Assembly Assembly { get; private set; }

        /// <summary>
        /// Paints <paramref name="image"/> centred in <paramref name="bounds"/>, moved by
        /// <paramref name="imageShift"/>, leaving the pixels of <paramref name="transparentColor"/> unpainted.
        /// </summary>
        public void PaintIcon(Graphics g, Rectangle bounds, Point imageShift, Bitmap image, Color transparentColor)
        {
            if (image == null)
                return;
            Rectangle target = GridUtil.CenterInRect(bounds, image.Size);
            target.Offset(imageShift);
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorKey(transparentColor, transparentColor);
                g.DrawImage(image, target, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
