using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A straight segment in model space, from <see cref="Start"/> to <see cref="End"/>.
    /// </summary>
    [Serializable]
    public class Line3D
    {
        public Line3D(Point3D start, Point3D end)
        {
            Start = start;
            End = end;
        }

        public Point3D Start { get; set; }

        public Point3D End { get; set; }
    }
}
