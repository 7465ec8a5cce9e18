using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A point in model space (easting X, northing Y, height Z).
    /// </summary>
    [Serializable]
    public struct Point3D : IEquatable<Point3D>
    {
        public double X;
        public double Y;
        public double Z;

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// The plane point <paramref name="point"/> at height <paramref name="z"/>.
        /// </summary>
        public Point3D(Point2D point, double z)
            : this(point.X, point.Y, z)
        {
        }

        /// <summary>
        /// The plane point <paramref name="point"/> at height 0.
        /// </summary>
        public Point3D(Point2D point)
            : this(point.X, point.Y, 0.0)
        {
        }

        /// <summary>
        /// Moves the point to the given coordinates.
        /// </summary>
        public void SetCoordinates(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// The point in the plane, without its height.
        /// </summary>
        public Point2D GetPoint2D() => new Point2D(X, Y);

        /// <summary>
        /// Distance in space to another point.
        /// </summary>
        public double Distance(Point3D other) => (other - this).Length;

        /// <summary>
        /// Distance in the plane to another point, heights left aside.
        /// </summary>
        public double Distance2D(Point3D other)
        {
            double dx = other.X - X;
            double dy = other.Y - Y;
            return System.Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// True when all three coordinates lie within <paramref name="tolerance"/> of the other point's.
        /// </summary>
        public bool IsEqualTo(Point3D other, double tolerance = Point2D.Epsilon)
        {
            return System.Math.Abs(X - other.X) <= tolerance
                && System.Math.Abs(Y - other.Y) <= tolerance
                && System.Math.Abs(Z - other.Z) <= tolerance;
        }

        public static Vec3D operator -(Point3D a, Point3D b) => new Vec3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3D operator +(Point3D p, Vec3D v) => new Point3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3D operator -(Point3D p, Vec3D v) => new Point3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static bool operator ==(Point3D a, Point3D b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Point3D a, Point3D b) => !(a == b);

        public bool Equals(Point3D other) => this == other;
        public override bool Equals(object obj) => obj is Point3D p && this == p;
        public override int GetHashCode() => (X.GetHashCode() * 397 ^ Y.GetHashCode()) * 397 ^ Z.GetHashCode();
        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
