namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a curve of a curve set.
    /// </summary>
    public enum QuadriCurveSegmentType
    {
        QUADRI_CURVE_SEGMENT_TYPE_UNDEFINED = 0,
        QUADRI_CURVE_SEGMENT_TYPE_LINE,
        QUADRI_CURVE_SEGMENT_TYPE_POLYLINE,
        QUADRI_CURVE_SEGMENT_TYPE_ARC,
        QUADRI_CURVE_SEGMENT_TYPE_ARCSET,
        QUADRI_CURVE_SEGMENT_TYPE_CLOTHOID,
        QUADRI_CURVE_SEGMENT_TYPE_PARABOLA,
        QUADRI_CURVE_SEGMENT_TYPE_CIRCLE,

        // Files of other versions name some values by other names: those stand for the same value.
        LINE_SEGMENT = QUADRI_CURVE_SEGMENT_TYPE_LINE,
        POLYLINE = QUADRI_CURVE_SEGMENT_TYPE_POLYLINE,
        ARC_BY_3POINTS = QUADRI_CURVE_SEGMENT_TYPE_ARC
    }
}
