using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A direction, offset or extent in model space.
    /// </summary>
    [Serializable]
    public class Vec3D
    {
        public double X;
        public double Y;
        public double Z;

        public Vec3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// The plane vector <paramref name="v"/> with <paramref name="z"/> as third component.
        /// </summary>
        public Vec3D(Vec2D v, double z)
            : this(v.X, v.Y, z)
        {
        }

        /// <summary>Length of the vector.</summary>
        public double Length => System.Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>
        /// Scales this vector to length one (a zero vector stays zero) and returns it.
        /// </summary>
        public Vec3D Normalize()
        {
            double length = Length;
            if (length != 0.0)
            {
                X /= length;
                Y /= length;
                Z /= length;
            }
            return this;
        }

        public double DotProduct(Vec3D other) => X * other.X + Y * other.Y + Z * other.Z;

        public Vec3D CrossProduct(Vec3D other)
        {
            return new Vec3D(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        }

        /// <summary>
        /// The angle between this vector and <paramref name="other"/>, from 0 to 180 degrees.
        /// </summary>
        public Angle GetAngle(Vec3D other)
        {
            double lengths = Length * other.Length;
            if (lengths == 0.0)
            {
                return Angle.FromRadians(0.0);
            }
            double cos = System.Math.Max(-1.0, System.Math.Min(1.0, DotProduct(other) / lengths));
            return Angle.FromRadians(System.Math.Acos(cos));
        }

        public static Vec3D operator +(Vec3D a, Vec3D b) => new Vec3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vec3D operator -(Vec3D a, Vec3D b) => new Vec3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vec3D operator *(Vec3D a, double f) => new Vec3D(a.X * f, a.Y * f, a.Z * f);
        public static Vec3D operator /(Vec3D a, double f) => new Vec3D(a.X / f, a.Y / f, a.Z / f);
        public override string ToString() => $"[{X}, {Y}, {Z}]";
    }
}
