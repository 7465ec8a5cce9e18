namespace structure.PerimeterTypeDefs
{
    /// <summary>
    /// Valid perimeter types lie strictly between INVALID_VALUE (0) and MAX_VALUE (3).
    /// </summary>
    public enum PerimeterTypes_e
    {
        TYPE_PERIMETER_INVALID_VALUE= 0,
        TYPE_PERIMETER_DISTANCE_FROM_INNER_PROFILE = 1,
        TYPE_PERIMETER_PARAMETRIC = 2,
        TYPE_PERIMETER_MAX_VALUE = 3,
        // Files of other versions name some values by other names: those stand for the same value.
        perimeterDistance = TYPE_PERIMETER_DISTANCE_FROM_INNER_PROFILE,
        perimeterParam = TYPE_PERIMETER_PARAMETRIC
    }
}
