namespace Cyvovo.Core.UnitTransformationWrapper
{
    /// <summary>
    /// The length unit of the coordinates of a coordinate reference system.
    /// </summary>
    public enum CoordinateType
    {
        None,
        Meter,
        USFoot,
        FrenchFoot,
    }
}
