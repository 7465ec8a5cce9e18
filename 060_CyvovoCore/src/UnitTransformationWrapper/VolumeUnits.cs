namespace Cyvovo.Core.UnitTransformationWrapper
{
    using Cyvovo.Core.UnitConfiguration;

    /// <summary>
    /// Unit texts for volumes; the default volume unit follows the unit system.
    /// </summary>
    public class VolumeUnits
    {
        public string GetUnitText(VolumeType type)
        {
            if (type == VolumeType.Default)
                type = UnitConfigurationManager.GetInstance().UnitSystem == UnitSystem.US ? VolumeType.VolumeFt3 : VolumeType.VolumeM3;
            return type == VolumeType.VolumeFt3 ? "ft³" : "m³";
        }
    }
}
