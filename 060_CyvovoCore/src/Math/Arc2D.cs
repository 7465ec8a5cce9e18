using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A circular arc in the plane: from <see cref="StartAngle"/> around <see cref="Center"/>
    /// through <see cref="SweepAngle"/> (radians, counter-clockwise from the X axis; a negative
    /// sweep turns clockwise).
    /// </summary>
    [Serializable]
    public class Arc2D : IPolyline2DElement
    {
        public Arc2D(Point2D center, double radius, double startAngle, double sweepAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            SweepAngle = sweepAngle;
        }

        public Point2D Center { get; }

        public double Radius { get; }

        public double StartAngle { get; }

        public double SweepAngle { get; }

        public double Length => Radius * System.Math.Abs(SweepAngle);

        public void GetPointAndTangent(double distance, out Point2D point, out Vec2D tangent)
        {
            double sign = SweepAngle < 0.0 ? -1.0 : 1.0;
            double angle = StartAngle + sign * distance / Radius;
            point = new Point2D(Center.X + Radius * System.Math.Cos(angle), Center.Y + Radius * System.Math.Sin(angle));
            tangent = new Vec2D(-System.Math.Sin(angle) * sign, System.Math.Cos(angle) * sign);
        }
    }
}
