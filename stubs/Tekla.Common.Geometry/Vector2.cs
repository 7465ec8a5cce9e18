// Stand-in for Tekla.Common.Geometry: Vector2 (Tekla.Common.Geometry), written from what our callers use.
using System;
using System.Globalization;

namespace Tekla.Common.Geometry
{
    /// <summary>
    /// A point or direction in the plane (also a texture coordinate).
    /// </summary>
    public struct Vector2
    {
        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public static Vector2 operator /(Vector2 a, double s) { return new Vector2(a.X / s, a.Y / s); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0} {1})", X, Y);
        }
    }
}
