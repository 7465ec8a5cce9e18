namespace Cyvovo.Core.UnitConfiguration
{
    /// <summary>
    /// The unit system values are shown in: SI (metres) or US customary (feet). AlwaysAsk leaves
    /// the choice to the user.
    /// </summary>
    public enum UnitSystem
    {
        SI = 0,
        US = 1,
        AlwaysAsk = 2,
    }
}
