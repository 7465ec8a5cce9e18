using System;
using System.Collections.Generic;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// An open chain of points in the plane, read in the order they were added.
    /// </summary>
    [Serializable]
    public class LineString2D : List<Point2D>
    {
        public LineString2D()
        {
        }

        public LineString2D(IEnumerable<Point2D> points)
            : base(points)
        {
        }

        /// <summary>
        /// Length along the chain: the sum of its segment lengths.
        /// </summary>
        public double GetLength()
        {
            double length = 0.0;
            for (int i = 1; i < Count; i++)
            {
                length += this[i - 1].Distance(this[i]);
            }
            return length;
        }

        /// <summary>
        /// The smallest box around the points; an empty chain gives an empty box at the origin.
        /// </summary>
        public BoundingBox2D GetBounds()
        {
            if (Count == 0)
            {
                return new BoundingBox2D();
            }
            double minX = this[0].X, minY = this[0].Y, maxX = minX, maxY = minY;
            foreach (Point2D p in this)
            {
                minX = System.Math.Min(minX, p.X);
                minY = System.Math.Min(minY, p.Y);
                maxX = System.Math.Max(maxX, p.X);
                maxY = System.Math.Max(maxY, p.Y);
            }
            return new BoundingBox2D(minX, minY, maxX, maxY);
        }
    }
}
