using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A direction or extent in the plane.
    /// </summary>
    [Serializable]
    public struct Vec2D : IEquatable<Vec2D>
    {
        public double X;
        public double Y;

        public Vec2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>Length of the vector.</summary>
        public double Length => System.Math.Sqrt(X * X + Y * Y);

        /// <summary>The vector scaled to length one; a zero vector stays zero.</summary>
        public Vec2D Normalize()
        {
            double length = Length;
            return length == 0.0 ? this : new Vec2D(X / length, Y / length);
        }

        /// <summary>Z of the cross product: positive when <paramref name="other"/> turns left.</summary>
        public double CrossProduct(Vec2D other) => X * other.Y - Y * other.X;

        public static Vec2D operator +(Vec2D a, Vec2D b) => new Vec2D(a.X + b.X, a.Y + b.Y);
        public static Vec2D operator -(Vec2D a, Vec2D b) => new Vec2D(a.X - b.X, a.Y - b.Y);
        public static Vec2D operator *(Vec2D a, double f) => new Vec2D(a.X * f, a.Y * f);
        public static bool operator ==(Vec2D a, Vec2D b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Vec2D a, Vec2D b) => !(a == b);

        public bool Equals(Vec2D other) => this == other;
        public override bool Equals(object obj) => obj is Vec2D v && this == v;
        public override int GetHashCode() => X.GetHashCode() * 397 ^ Y.GetHashCode();
        public override string ToString() => $"[{X}, {Y}]";
    }
}
