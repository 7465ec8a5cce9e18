namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The geodetic measures a field code can show (see MeasureUnitConfig): each name ends in a two-character suffix
    /// that MeasureUnitConfig strips to find the measure's row in its configuration.
    /// </summary>
    public enum QuadriMeasure
    {
        NOT_DEFINED_D = 0,
        MAREA_PROJECTED_G,
        length_I,
        DISTANCE_D,
        AREA_I,
        VOLUME_D,
        HEIGHT_D,
        WIDTH_D,
        Sloping,
        NULL_D,
        COUNT_I,
        AMOUNT_OF_MONETARY_D
    }
}
