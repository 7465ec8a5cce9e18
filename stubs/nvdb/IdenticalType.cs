// Stand-in for the native model engine (nvdb): IdenticalType, written from what our callers use.

namespace nvdb
{
    /// <summary>How two features are taken as the same one when models are merged.</summary>
    public enum IdenticalType
    {
        eIdenticalId,
        eIdenticalGuid,
        eIdenticalIdThenGuidAndMergeGuid,
    }
}
