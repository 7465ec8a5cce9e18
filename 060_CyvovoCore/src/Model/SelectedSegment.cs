namespace Cyvovo.Core.Model
{
    /// <summary>
    /// The part of an object between two positions along it that was selected; the positions run
    /// from 0 (its start) to 1 (its end).
    /// </summary>
    public class SelectedSegment : SelectedItemBase
    {
        /// <summary>Initializes a new instance of the <see cref="SelectedSegment"/> class.</summary>
        /// <param name="objectItem">The object the segment is part of.</param>
        /// <param name="segmentStartPos">Where the segment starts along the object, from 0 to 1.</param>
        /// <param name="segmentEndPos">Where the segment ends along the object, from 0 to 1.</param>
        public SelectedSegment(IObjectBase objectItem, double segmentStartPos, double segmentEndPos) : base(objectItem)
        {
            SegmentStartPos = segmentStartPos;
            SegmentEndPos = segmentEndPos;
        }

        /// <summary>Gets where the segment starts along the object, from 0 to 1.</summary>
        public double SegmentStartPos { get; private set; }

        /// <summary>Gets where the segment ends along the object, from 0 to 1.</summary>
        public double SegmentEndPos { get; private set; }
    }
}
