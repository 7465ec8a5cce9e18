// Stand-in for Tekla.Common.Geometry: Vector3 (Tekla.Common.Geometry), written from what our callers use.
using System;
using System.Globalization;

namespace Tekla.Common.Geometry
{
    /// <summary>
    /// A point or direction in space.
    /// </summary>
    public struct Vector3
    {
        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero { get { return new Vector3(0, 0, 0); } }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double SquaredLength { get { return X * X + Y * Y + Z * Z; } }

        public double Length { get { return Math.Sqrt(SquaredLength); } }

        public Vector3 Cross(Vector3 other)
        {
            return new Vector3(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        }

        /// <summary>
        /// This direction with length one; a zero vector has no direction and throws.
        /// </summary>
        public UnitVector3 GetNormalized()
        {
            return new UnitVector3(this);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }

        public static Vector3 operator *(Vector3 a, double s) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0} {1} {2})", X, Y, Z);
        }
    }
}
