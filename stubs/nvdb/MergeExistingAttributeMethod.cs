// Stand-in for the native model engine (nvdb): MergeExistingAttributeMethod, written from what our callers use.

namespace nvdb
{
    /// <summary>What happens to a feature's existing attributes when attributes are merged into it.</summary>
    public enum MergeExistingAttributeMethod
    {
        eMergeExisting_RemoveNone,
        eMergeExisting_RemoveNonGeneric,
        eMergeExisting_RemoveAll,
    }
}
