using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A parabolic curve in the plane from <see cref="Start"/> to <see cref="End"/>, tangent there
    /// to the lines towards <see cref="TangentPoint"/> (the point where the two tangents meet).
    /// </summary>
    [Serializable]
    public class Parabola : IPolyline2DElement
    {
        private const int Steps = 64;
        private readonly double[] m_lengths = new double[Steps + 1];

        public Parabola(Point2D start, Point2D tangentPoint, Point2D end)
        {
            Start = start;
            TangentPoint = tangentPoint;
            End = end;
            Point2D previous = start;
            for (int i = 1; i <= Steps; i++)
            {
                Point2D p = At((double)i / Steps);
                m_lengths[i] = m_lengths[i - 1] + previous.Distance(p);
                previous = p;
            }
        }

        public Point2D Start { get; }

        public Point2D TangentPoint { get; }

        public Point2D End { get; }

        public double Length => m_lengths[Steps];

        /// <summary>The point at parameter <paramref name="t"/> (0 at the start, 1 at the end).</summary>
        private Point2D At(double t)
        {
            double a = (1 - t) * (1 - t), b = 2 * t * (1 - t), c = t * t;
            return new Point2D(a * Start.X + b * TangentPoint.X + c * End.X, a * Start.Y + b * TangentPoint.Y + c * End.Y);
        }

        public void GetPointAndTangent(double distance, out Point2D point, out Vec2D tangent)
        {
            // Finds the parameter for the distance from the table of lengths along the curve.
            int i = 1;
            while (i < Steps && m_lengths[i] < distance)
            {
                i++;
            }
            double piece = m_lengths[i] - m_lengths[i - 1];
            double t = (i - 1 + (piece > 0.0 ? (distance - m_lengths[i - 1]) / piece : 0.0)) / Steps;
            t = System.Math.Max(0.0, System.Math.Min(1.0, t));
            point = At(t);
            Vec2D derivative = (TangentPoint - Start) * (2 * (1 - t)) + (End - TangentPoint) * (2 * t);
            tangent = derivative.Normalize();
        }
    }
}
