namespace Cyvovo.Core.UnitTransformationWrapper
{
    /// <summary>
    /// An area unit, or the default area unit of the current unit system.
    /// </summary>
    public enum AreaType
    {
        Default = 0,
        AreaM2 = 1,
        AreaFt2 = 2,
    }
}
