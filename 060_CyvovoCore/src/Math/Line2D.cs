using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A straight segment in the plane, from <see cref="Start"/> to <see cref="End"/>.
    /// </summary>
    [Serializable]
    public class Line2D : IPolyline2DElement
    {
        public Line2D(Point2D start, Point2D end)
        {
            Start = start;
            End = end;
        }

        public Point2D Start { get; set; }

        public Point2D End { get; set; }

        public double Length => Start.Distance(End);

        public void GetPointAndTangent(double distance, out Point2D point, out Vec2D tangent)
        {
            tangent = (End - Start).Normalize();
            point = Start + tangent * distance;
        }

        /// <summary>
        /// The point where this segment crosses <paramref name="other"/>, with the fractions
        /// <paramref name="t"/> along this segment and <paramref name="u"/> along the other
        /// (0 at the start, 1 at the end). False for parallel segments and for segments whose
        /// lines cross outside either of them.
        /// </summary>
        public bool Intersect(Line2D other, out Point2D point, out double t, out double u)
        {
            Vec2D r = End - Start;
            Vec2D s = other.End - other.Start;
            double denominator = r.CrossProduct(s);
            point = default(Point2D);
            t = u = 0.0;
            if (System.Math.Abs(denominator) <= Point2D.Epsilon * r.Length * s.Length)
            {
                return false;
            }
            Vec2D d = other.Start - Start;
            t = d.CrossProduct(s) / denominator;
            u = d.CrossProduct(r) / denominator;
            const double slack = 1e-12;
            if (t < -slack || t > 1.0 + slack || u < -slack || u > 1.0 + slack)
            {
                return false;
            }
            point = Start + r * t;
            return true;
        }
    }
}
