using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// An axis-aligned box in model space, given by its lowest and highest corners.
    /// </summary>
    [Serializable]
    public class BoundingBox3D
    {
        public BoundingBox3D()
        {
        }

        public BoundingBox3D(Point3D minPoint, Point3D maxPoint)
        {
            MinPoint = minPoint;
            MaxPoint = maxPoint;
        }

        /// <summary>
        /// The box of the given size around <paramref name="center"/>.
        /// </summary>
        public BoundingBox3D(Point3D center, Vec3D size)
        {
            MinPoint = center - size / 2.0;
            MaxPoint = center + size / 2.0;
        }

        public Point3D MinPoint { get; set; }

        public Point3D MaxPoint { get; set; }

        /// <summary>
        /// True when the box holds something: its lowest corner is nowhere above its highest.
        /// </summary>
        public bool IsValid => MinPoint.X <= MaxPoint.X && MinPoint.Y <= MaxPoint.Y && MinPoint.Z <= MaxPoint.Z
            && !double.IsNaN(MinPoint.X) && !double.IsNaN(MaxPoint.X);

        /// <summary>The middle of the box.</summary>
        public Point3D Center => MinPoint + (MaxPoint - MinPoint) / 2.0;

        /// <summary>
        /// Extent of the box along X, Y and Z. Setting it keeps the centre where it is.
        /// </summary>
        public Vec3D Size
        {
            get { return MaxPoint - MinPoint; }
            set
            {
                Point3D center = Center;
                MinPoint = center - value / 2.0;
                MaxPoint = center + value / 2.0;
            }
        }

        /// <summary>
        /// The smallest box holding both boxes.
        /// </summary>
        public static BoundingBox3D operator +(BoundingBox3D a, BoundingBox3D b)
        {
            return new BoundingBox3D(
                new Point3D(System.Math.Min(a.MinPoint.X, b.MinPoint.X), System.Math.Min(a.MinPoint.Y, b.MinPoint.Y), System.Math.Min(a.MinPoint.Z, b.MinPoint.Z)),
                new Point3D(System.Math.Max(a.MaxPoint.X, b.MaxPoint.X), System.Math.Max(a.MaxPoint.Y, b.MaxPoint.Y), System.Math.Max(a.MaxPoint.Z, b.MaxPoint.Z)));
        }

        public override string ToString() => $"{MinPoint} - {MaxPoint}";
    }
}
