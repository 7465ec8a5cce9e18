// Stand-in for the native model engine (nvdb): BasisFeatureAttribute, written from what our callers use.

namespace nvdb
{
    /// <summary>The basic (non-typed) attributes every feature version has.</summary>
    public enum BasisFeatureAttribute
    {
        FEATURE_ID,
        VERSION_ID,
        VERSION_NAME,
        VERSION_PHASE,
        VERSION_ALTERNATIVE,
    }
}
