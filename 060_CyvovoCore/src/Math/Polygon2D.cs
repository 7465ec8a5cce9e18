using System;
using System.Collections.Generic;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A ring of points in the plane. The last point may repeat the first; the ring is closed
    /// between them either way.
    /// </summary>
    [Serializable]
    public class Polygon2D : LineString2D
    {
        public Polygon2D()
        {
        }

        public Polygon2D(IEnumerable<Point2D> points)
            : base(points)
        {
        }

        /// <summary>
        /// True when the ring has at least three points and its last point repeats the first.
        /// </summary>
        public bool IsClosed()
        {
            return Count > 2 && this[0].IsEqualTo(this[Count - 1]);
        }

        /// <summary>
        /// The enclosed area (shoelace formula), positive whatever the direction of the ring.
        /// </summary>
        public double GetArea()
        {
            return System.Math.Abs(GetSignedArea());
        }

        /// <summary>
        /// The enclosed area, positive for a counter-clockwise ring and negative for a clockwise one.
        /// </summary>
        internal double GetSignedArea()
        {
            double twice = 0.0;
            for (int i = 0; i < Count; i++)
            {
                Point2D a = this[i];
                Point2D b = this[(i + 1) % Count];
                twice += a.X * b.Y - b.X * a.Y;
            }
            return twice / 2.0;
        }

        /// <summary>
        /// True when <paramref name="point"/> lies inside the ring (even-odd rule); a point on the
        /// border counts as inside.
        /// </summary>
        public bool IsPointInside(Point2D point)
        {
            bool inside = false;
            for (int i = 0, j = Count - 1; i < Count; j = i++)
            {
                Point2D a = this[i];
                Point2D b = this[j];
                if (IsOnSegment(point, a, b))
                {
                    return true;
                }
                if ((a.Y > point.Y) != (b.Y > point.Y)
                    && point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        private static bool IsOnSegment(Point2D p, Point2D a, Point2D b)
        {
            double cross = (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X);
            if (System.Math.Abs(cross) > Point2D.Epsilon * System.Math.Max(1.0, a.Distance(b)))
            {
                return false;
            }
            return p.X >= System.Math.Min(a.X, b.X) - Point2D.Epsilon && p.X <= System.Math.Max(a.X, b.X) + Point2D.Epsilon
                && p.Y >= System.Math.Min(a.Y, b.Y) - Point2D.Epsilon && p.Y <= System.Math.Max(a.Y, b.Y) + Point2D.Epsilon;
        }
    }
}
