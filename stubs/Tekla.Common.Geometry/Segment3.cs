// Stand-in for Tekla.Common.Geometry: Segment3 (Tekla.Common.Geometry), written from what our callers use.

namespace Tekla.Common.Geometry
{
    /// <summary>
    /// A straight line piece in space.
    /// </summary>
    public class Segment3
    {
        public Segment3(Vector3 start, Vector3 end)
        {
            Start = start;
            End = end;
        }

        public Vector3 Start { get; private set; }

        public Vector3 End { get; private set; }

        public double Length { get { return (End - Start).Length; } }

        public override string ToString()
        {
            return Start + " " + End;
        }
    }
}
