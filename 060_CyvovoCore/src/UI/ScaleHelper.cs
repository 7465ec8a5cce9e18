using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Scales sizes and images laid out for 96 dpi to the dpi of the screen a control is shown on.
    /// </summary>
    public static class ScaleHelper
    {
        /// <summary>
        /// The dpi that sizes in the code are given for.
        /// </summary>
        private const int DesignDpi = 96;

        /// <summary>
        /// Scales a value given for 96 dpi to the given dpi, e.g. 100 at 144 dpi gives 150.
        /// </summary>
        public static int ScaleValue(int value, int dpi)
        {
            return (int)System.Math.Round(value * (double)dpi / DesignDpi);
        }

        /// <summary>
        /// Scales a value given for 96 dpi to the dpi of the control's screen.
        /// </summary>
        public static int ScaleValue(int value, Control control)
        {
            return ScaleValue(value, DpiOf(control));
        }

        /// <summary>
        /// Scales the size of a control given for 96 dpi to the dpi of its screen.
        /// </summary>
        public static void ScaleSize(Control control)
        {
            control.Size = new Size(ScaleValue(control.Width, control), ScaleValue(control.Height, control));
        }

        /// <summary>
        /// Gives the image scaled from 96 dpi to the given dpi; at 96 dpi the image itself.
        /// </summary>
        public static Image MakeScaledImage(Image image, int dpi)
        {
            if (image == null || dpi == DesignDpi)
                return image;

            var scaled = new Bitmap(ScaleValue(image.Width, dpi), ScaleValue(image.Height, dpi));
            using (var graphics = Graphics.FromImage(scaled))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, new Rectangle(Point.Empty, scaled.Size));
            }
            return scaled;
        }

        /// <summary>
        /// Gives the image scaled from 96 dpi to the dpi of the control's screen.
        /// </summary>
        public static Image MakeScaledImage(Image image, Control control)
        {
            return MakeScaledImage(image, DpiOf(control));
        }

        /// <summary>
        /// The dpi of the screen the control is shown on (read from the screen, which Mono's controls
        /// also give).
        /// </summary>
        public static int DpiOf(Control control)
        {
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return (int)System.Math.Round(graphics.DpiX);
            }
        }
    }
}
