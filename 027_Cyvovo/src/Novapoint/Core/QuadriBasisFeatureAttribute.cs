namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The basic properties of a feature version a comparison can look at; converted to and from the engine's
    /// nvdb.BasisFeatureAttribute by name.
    /// </summary>
    public enum QuadriBasisFeatureAttribute
    {
        FEATURE_ID = 0,
        VERSION_ID,
        VERSION_NAME,
        VERSION_PHASE,
        VERSION_ALTERNATIVE
    }
}
