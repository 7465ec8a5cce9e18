// Stand-in for Brimeto TrimBim: HorizontalCurve (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.
using System.Collections.Generic;

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// An alignment's horizontal curve: its segments from a start measure (station).
    /// </summary>
    public class HorizontalCurve
    {
        public HorizontalCurve(double startMeasure, List<IHorizontalSegment> segments)
        {
            StartMeasure = startMeasure;
            Segments = segments;
        }

        public double StartMeasure { get; private set; }

        public IList<IHorizontalSegment> Segments { get; private set; }
    }
}
