using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A clothoid (Euler spiral) transition in the plane: its curvature changes linearly along
    /// its length from <see cref="StartCurvature"/> to <see cref="EndCurvature"/> (1/radius,
    /// positive turning left, 0 for a straight).
    /// </summary>
    [Serializable]
    public class Clothoid : IPolyline2DElement
    {
        private const int Steps = 64;

        public Clothoid(Point2D start, double startDirection, double startCurvature, double endCurvature, double length)
        {
            Start = start;
            StartDirection = startDirection;
            StartCurvature = startCurvature;
            EndCurvature = endCurvature;
            Length = length;
        }

        public Point2D Start { get; }

        /// <summary>Direction at the start, radians counter-clockwise from the X axis.</summary>
        public double StartDirection { get; }

        public double StartCurvature { get; }

        public double EndCurvature { get; }

        public double Length { get; }

        /// <summary>Direction of the tangent at <paramref name="s"/> along the clothoid.</summary>
        private double Direction(double s)
        {
            return StartDirection + StartCurvature * s + (EndCurvature - StartCurvature) * s * s / (2.0 * Length);
        }

        public void GetPointAndTangent(double distance, out Point2D point, out Vec2D tangent)
        {
            // The position is the integral of the unit tangent, by Simpson's rule.
            double h = distance / Steps;
            double x = 0.0, y = 0.0;
            for (int i = 0; i <= Steps; i++)
            {
                double weight = i == 0 || i == Steps ? 1.0 : (i % 2 == 1 ? 4.0 : 2.0);
                double direction = Direction(i * h);
                x += weight * System.Math.Cos(direction);
                y += weight * System.Math.Sin(direction);
            }
            point = new Point2D(Start.X + x * h / 3.0, Start.Y + y * h / 3.0);
            double end = Direction(distance);
            tangent = new Vec2D(System.Math.Cos(end), System.Math.Sin(end));
        }
    }
}
