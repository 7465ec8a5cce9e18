// Stands in for DevExpress: the surface a custom draw handler paints on.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }

        public void DrawImage(Image image, int x, int y, int width, int height)
        {
            Graphics.DrawImage(image, x, y, width, height);
        }

        /// <summary>Draws a line in a colour and thickness (an empty colour draws nothing).</summary>
        public void DrawLine(int x1, int y1, int x2, int y2, Color color, int thickness)
        {
            if (color.IsEmpty || thickness <= 0) return;
            using (var pen = new Pen(color, thickness)) Graphics.DrawLine(pen, x1, y1, x2, y2);
        }

        public void DrawLine(Pen pen, Point p1, Point p2)
        {
            Graphics.DrawLine(pen, p1, p2);
        }
    }
}
