// Stand-in for the native model engine (nvdb): FeatureQuery, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native FeatureQuery: the feature types a query picks (FeatureQueryData). Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct FeatureQuery
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
