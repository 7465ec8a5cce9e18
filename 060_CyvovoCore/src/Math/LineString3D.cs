using System;
using System.Collections.Generic;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// An open chain of points in model space, read in the order they were added.
    /// </summary>
    [Serializable]
    public class LineString3D : List<Point3D>
    {
        public LineString3D()
        {
        }

        public LineString3D(IEnumerable<Point3D> points)
            : base(points)
        {
        }

        /// <summary>
        /// Length along the chain in space: the sum of its segment lengths.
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
    }
}
