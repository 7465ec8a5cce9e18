using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using PriveLia.Source;

namespace PriveLia.Controls
{
    /// <summary>
    /// The reference line editor's drawing area: shows a stretch of the world (chainage to the right,
    /// the editor's rows upwards) at a scale, and draws the editor's figures in it.
    /// </summary>
    public class RefLinePresenter : UserControl
    {
        private double m_WorldLeft;
        private double m_WorldTop = 1.0;
        private double m_UnitX = 1.0;
        private double m_UnitY = 1.0;

        public RefLinePresenter()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        /// <summary>
        /// Pixels a world unit across (a metre of chainage).
        /// </summary>
        public double UnitX
        {
            get { return m_UnitX; }
        }

        /// <summary>
        /// The control point of a world point.
        /// </summary>
        public PointF WorldToControl(PointD world)
        {
            return new PointF((float)((world.X - m_WorldLeft) * m_UnitX), (float)((m_WorldTop - world.Y) * m_UnitY));
        }

        /// <summary>
        /// The control rectangle of a world rectangle (its Y the lower edge, the world's rows counting
        /// upwards).
        /// </summary>
        public RectangleF WorldToControl(RectangleD world)
        {
            PointF topLeft = WorldToControl(new PointD(world.X, world.Y + world.Height));
            return new RectangleF(topLeft.X, topLeft.Y, (float)(world.Width * m_UnitX), (float)(world.Height * m_UnitY));
        }

        /// <summary>
        /// The world point under a control point; kept to the shown stretch of the world when asked.
        /// </summary>
        public PointD ControlToWorld(Point control, bool withinView)
        {
            int x = control.X, y = control.Y;
            if (withinView)
            {
                x = Math.Max(ClientRectangle.Left, Math.Min(ClientRectangle.Right, x));
                y = Math.Max(ClientRectangle.Top, Math.Min(ClientRectangle.Bottom, y));
            }
            return new PointD(m_WorldLeft + x / m_UnitX, m_WorldTop - y / m_UnitY);
        }

        /// <summary>
        /// Draws a figure's outline (its world points) filled in its "Color" draw property; a figure
        /// overlapping a sibling it may not overlap is outlined in red.
        /// </summary>
        public void DrawFigure(PointD[] points, Hashtable drawProperties, Graphics graphics, bool overlapping)
        {
            if (points == null || points.Length == 0)
                return;
            PointF[] outline = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
                outline[i] = WorldToControl(points[i]);
            Color fill = drawProperties != null && drawProperties["Color"] is Color ? (Color)drawProperties["Color"] : Color.LightGray;
            if (outline.Length > 2)
            {
                using (Brush brush = new SolidBrush(fill))
                    graphics.FillPolygon(brush, outline);
            }
            using (Pen pen = new Pen(overlapping ? Color.Red : Color.Black, overlapping ? 2f : 1f))
            {
                if (outline.Length > 2)
                    graphics.DrawPolygon(pen, outline);
                else if (outline.Length == 2)
                    graphics.DrawLine(pen, outline[0], outline[1]);
            }
        }
    }
}
