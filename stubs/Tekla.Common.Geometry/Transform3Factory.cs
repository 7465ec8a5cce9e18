// Stand-in for Tekla.Common.Geometry: Transform3Factory (Tekla.Common.Geometry), written from what our callers use.
using System;

namespace Tekla.Common.Geometry
{
    /// <summary>
    /// Makes placements: rotations, translations and their combinations.
    /// </summary>
    public static class Transform3Factory
    {
        /// <summary>
        /// A rotation by <paramref name="angle"/> about <paramref name="axis"/> (right-handed).
        /// </summary>
        public static AffineTransform3 CreateFromAxisAngle(UnitVector3 axis, Angle angle)
        {
            double c = Math.Cos(angle.Radians), s = Math.Sin(angle.Radians), t = 1 - c;
            double x = axis.X, y = axis.Y, z = axis.Z;
            return new AffineTransform3(
                new Vector3(t * x * x + c, t * x * y + s * z, t * x * z - s * y),
                new Vector3(t * x * y - s * z, t * y * y + c, t * y * z + s * x),
                new Vector3(t * x * z + s * y, t * y * z - s * x, t * z * z + c),
                Vector3.Zero);
        }

        public static AffineTransform3 CreateTranslate(Vector3 translation)
        {
            return new AffineTransform3(new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1), translation);
        }

        /// <summary>
        /// The placement that applies <paramref name="first"/>, then <paramref name="second"/>.
        /// </summary>
        public static AffineTransform3 Combine(AffineTransform3 first, AffineTransform3 second)
        {
            return new AffineTransform3(second.TransformVector(first.XAxis), second.TransformVector(first.YAxis),
                second.TransformVector(first.ZAxis), second.TransformPoint(first.Translation));
        }
    }
}
