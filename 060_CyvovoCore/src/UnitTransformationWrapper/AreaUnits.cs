namespace Cyvovo.Core.UnitTransformationWrapper
{
    using Cyvovo.Core.UnitConfiguration;

    /// <summary>
    /// Unit texts for areas; the default area unit follows the unit system.
    /// </summary>
    public class AreaUnits
    {
        public string GetUnitText(AreaType type)
        {
            if (type == AreaType.Default)
                type = UnitConfigurationManager.GetInstance().UnitSystem == UnitSystem.US ? AreaType.AreaFt2 : AreaType.AreaM2;
            return type == AreaType.AreaFt2 ? "ft²" : "m²";
        }
    }
}
