using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A full circle in the plane.
    /// </summary>
    [Serializable]
    public class Circle2D
    {
        public Circle2D(Point2D center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        public Point2D Center { get; }

        public double Radius { get; }

        /// <summary>
        /// The circle as a closed chain of chords, counter-clockwise from the point east of the
        /// centre, with the first point repeated at the end. No chord strays further than
        /// <paramref name="tolerance"/> from the circle (at least eight chords).
        /// </summary>
        public LineString2D MakeLineString(double tolerance)
        {
            int n = 8;
            if (tolerance > 0.0 && tolerance < Radius)
            {
                // A chord over the angle 2*PI/n strays Radius * (1 - cos(PI/n)) from the circle.
                n = System.Math.Max(n, (int)System.Math.Ceiling(System.Math.PI / System.Math.Acos(1.0 - tolerance / Radius)));
            }
            return MakeLineString((uint)n);
        }

        /// <summary>
        /// The circle as a closed chain of <paramref name="segmentCount"/> equal chords (at least three),
        /// counter-clockwise from the point east of the centre, with the first point repeated at the end.
        /// </summary>
        public LineString2D MakeLineString(uint segmentCount)
        {
            int n = (int)System.Math.Max(3u, segmentCount);
            var result = new LineString2D();
            for (int i = 0; i < n; i++)
            {
                double angle = 2.0 * System.Math.PI * i / n;
                result.Add(new Point2D(Center.X + Radius * System.Math.Cos(angle), Center.Y + Radius * System.Math.Sin(angle)));
            }
            result.Add(result[0]);
            return result;
        }
    }
}
