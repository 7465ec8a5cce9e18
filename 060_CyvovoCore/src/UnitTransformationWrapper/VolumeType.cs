namespace Cyvovo.Core.UnitTransformationWrapper
{
    /// <summary>
    /// A volume unit, or the default volume unit of the current unit system.
    /// </summary>
    public enum VolumeType
    {
        Default = 0,
        VolumeM3 = 1,
        VolumeFt3 = 2,
    }
}
