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

        public void DrawLine(Pen pen, Point p1, Point p2)
        {
            Graphics.DrawLine(pen, p1, p2);
        }
    }
}
