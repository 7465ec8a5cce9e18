// Stand-in for Tekla.Common.Geometry: Arc3 (Tekla.Common.Geometry), written from what our callers use.

namespace Tekla.Common.Geometry
{
    /// <summary>
    /// A circular arc in space, through its start, a middle point and its end.
    /// </summary>
    public class Arc3
    {
        public Arc3(Vector3 start, Vector3 middle, Vector3 end)
        {
            Start = start;
            Middle = middle;
            End = end;
        }

        public Vector3 Start { get; private set; }

        public Vector3 Middle { get; private set; }

        public Vector3 End { get; private set; }

        public override string ToString()
        {
            return Start + " " + Middle + " " + End;
        }
    }
}
