// Stand-in for the Syncfusion Windows Forms grid: GridUtil (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// Layout helpers for cell renderers.
    /// </summary>
    public static class GridUtil
    {
        /// <summary>
        /// A rectangle of the given size centred in <paramref name="rect"/>.
        /// </summary>
        public static Rectangle CenterInRect(Rectangle rect, Size size)
        {
            return new Rectangle(rect.Left + (rect.Width - size.Width) / 2, rect.Top + (rect.Height - size.Height) / 2, size.Width, size.Height);
        }
    }
}
