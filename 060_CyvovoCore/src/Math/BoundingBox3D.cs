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

        public override string ToString() => $"{MinPoint} - {MaxPoint}";
    }
}
