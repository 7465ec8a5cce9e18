// Stand-in for Brimeto TrimBim: VerticalCurve (Brimeto.Technology.TrimBim.Alignment), written from what our callers use.
using System.Collections.Generic;

namespace Brimeto.Technology.TrimBim.Alignment
{
    /// <summary>
    /// An alignment's vertical curve: its profile segments.
    /// </summary>
    public class VerticalCurve
    {
        public VerticalCurve(List<IVerticalSegment> segments)
        {
            Segments = segments;
        }

        public IList<IVerticalSegment> Segments { get; private set; }
    }
}
