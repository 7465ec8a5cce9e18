using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// An axis-aligned box in the plane, given by its lower-left and upper-right corners.
    /// </summary>
    [Serializable]
    public class BoundingBox2D
    {
        public BoundingBox2D()
        {
        }

        public BoundingBox2D(double minX, double minY, double maxX, double maxY)
        {
            MinPoint = new Point2D(minX, minY);
            MaxPoint = new Point2D(maxX, maxY);
        }

        public BoundingBox2D(Point2D minPoint, Point2D maxPoint)
        {
            MinPoint = minPoint;
            MaxPoint = maxPoint;
        }

        public Point2D MinPoint { get; set; }

        public Point2D MaxPoint { get; set; }

        /// <summary>The middle of the box.</summary>
        public Point2D Center => new Point2D((MinPoint.X + MaxPoint.X) / 2.0, (MinPoint.Y + MaxPoint.Y) / 2.0);

        /// <summary>
        /// Width and height of the box. Setting it keeps the centre where it is.
        /// </summary>
        public Vec2D Size
        {
            get { return MaxPoint - MinPoint; }
            set
            {
                Point2D center = Center;
                MinPoint = new Point2D(center.X - value.X / 2.0, center.Y - value.Y / 2.0);
                MaxPoint = new Point2D(center.X + value.X / 2.0, center.Y + value.Y / 2.0);
            }
        }

        /// <summary>
        /// True when the two boxes share at least one point, or come closer than
        /// <paramref name="tolerance"/>.
        /// </summary>
        public bool Intersects(BoundingBox2D other, double tolerance)
        {
            return other.MinPoint.X <= MaxPoint.X + tolerance && other.MaxPoint.X >= MinPoint.X - tolerance
                && other.MinPoint.Y <= MaxPoint.Y + tolerance && other.MaxPoint.Y >= MinPoint.Y - tolerance;
        }

        public override string ToString() => $"{MinPoint} - {MaxPoint}";
    }
}
