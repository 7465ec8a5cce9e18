/*
 * Holds a start and end position for the segment to display. The values default to 0.0 and 1.0,
 * are passed in directly, or are copied from a SelectedSegment.
 */
using Cyvovo.Core.Model;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
public class SegmentDisplayParams : BaseParams
{
    public SegmentDisplayParams()
    {
        SegmentEndPos = 1.0;
        SegmentStartPos = 0.0;
    }

    /// <summary>
    /// Both values are stored as given, with no check that start is below end.
    /// </summary>
    public SegmentDisplayParams(double segmentStartPos, double segmentEndPos)
    {
        SegmentStartPos = segmentStartPos;
        SegmentEndPos = segmentEndPos;
    }

    public SegmentDisplayParams(SelectedSegment selectedSegment)
    {
        SegmentStartPos = selectedSegment.SegmentStartPos;
        SegmentEndPos = selectedSegment.SegmentEndPos;
    }

    public double SegmentStartPos { get; set; }
    public double SegmentEndPos { get; set; }
}

}
