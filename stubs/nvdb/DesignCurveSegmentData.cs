// Stand-in for the native model engine (nvdb): one segment of a design curve.

namespace nvdb
{
    /// <summary>
    /// A segment of a design curve: the measures (chainage) it starts and ends at, and its start and end points
    /// (x, y, z; for a vertical segment, chainage and height). The engine keeps curves as lines of points, so every
    /// segment is straight.
    /// </summary>
    public sealed class DesignCurveSegmentData
    {
        public double StartMeasure;
        public double EndMeasure;
        public double[] Start;
        public double[] End;
    }
}
