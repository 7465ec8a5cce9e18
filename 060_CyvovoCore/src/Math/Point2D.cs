using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A point in the plane (easting X, northing Y).
    /// </summary>
    [Serializable]
    public struct Point2D : IEquatable<Point2D>
    {
        /// <summary>Tolerance under which two coordinates count as equal.</summary>
        public const double Epsilon = 1e-9;

        public double X;
        public double Y;

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Distance in the plane to another point.
        /// </summary>
        public double Distance(Point2D other)
        {
            double dx = other.X - X;
            double dy = other.Y - Y;
            return System.Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// True when both coordinates lie within <paramref name="tolerance"/> of the other point's.
        /// </summary>
        public bool IsEqualTo(Point2D other, double tolerance = Epsilon)
        {
            return System.Math.Abs(X - other.X) <= tolerance && System.Math.Abs(Y - other.Y) <= tolerance;
        }

        public static Vec2D operator -(Point2D a, Point2D b) => new Vec2D(a.X - b.X, a.Y - b.Y);
        public static Point2D operator +(Point2D p, Vec2D v) => new Point2D(p.X + v.X, p.Y + v.Y);
        public static Point2D operator -(Point2D p, Vec2D v) => new Point2D(p.X - v.X, p.Y - v.Y);
        public static bool operator ==(Point2D a, Point2D b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Point2D a, Point2D b) => !(a == b);

        public bool Equals(Point2D other) => this == other;
        public override bool Equals(object obj) => obj is Point2D p && this == p;
        public override int GetHashCode() => X.GetHashCode() * 397 ^ Y.GetHashCode();
        public override string ToString() => $"({X}, {Y})";
    }
}
