// Stands in for DevExpress: what a painter draws and where.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class ObjectInfoArgs
    {
        public ObjectInfoArgs(Rectangle bounds)
        {
            Bounds = bounds;
        }

        public Rectangle Bounds { get; set; }

        public GraphicsCache Cache { get; set; }
    }
}
