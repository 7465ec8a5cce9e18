// Stands in for DevExpress: draws the sort mark of a column header.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class SortGlyphPainter : ObjectPainter
    {
        public SortGlyphPainter(bool ascending)
        {
            Ascending = ascending;
        }

        public bool Ascending { get; private set; }

        public override void DrawObject(ObjectInfoArgs e)
        {
            var b = e.Bounds;
            var points = Ascending
                ? new[] { new Point(b.Left, b.Bottom), new Point(b.Right, b.Bottom), new Point(b.Left + b.Width / 2, b.Top) }
                : new[] { new Point(b.Left, b.Top), new Point(b.Right, b.Top), new Point(b.Left + b.Width / 2, b.Bottom) };
            e.Cache.Graphics.FillPolygon(SystemBrushes.ControlDark, points);
        }
    }
}
