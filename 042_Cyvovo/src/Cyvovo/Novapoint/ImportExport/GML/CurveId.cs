namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// The kind of GML curve segment a parsed curve holder holds, which chooses the segment it is made into.
    /// UNDEFINED until the parser has read the curve.
    /// </summary>
    public enum CurveId
    {
        UNDEFINED = 0,
        LINE_STRING,
        ARC,
        ARC_STRING,
        ARC_BY_CENTER_POINT,
        CIRCLE,
        CLOTHOID,
        PARABOLIC_CURVE,
        VERTICAL_ARCH_CURVE,
        LINEAR_DESCRIPTION
    }
}
