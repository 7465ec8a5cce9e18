// Stand-in for the native model engine (nvdb): the geometry a DesignCurve stands for.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>
    /// A design curve: its horizontal segments (in the plane, by measure) and its vertical segments (height by
    /// measure; none for a curve without a profile).
    /// </summary>
    public sealed class DesignCurveData
    {
        public readonly List<DesignCurveSegmentData> HorizontalSegments = new List<DesignCurveSegmentData>();
        public readonly List<DesignCurveSegmentData> VerticalSegments = new List<DesignCurveSegmentData>();
    }
}
