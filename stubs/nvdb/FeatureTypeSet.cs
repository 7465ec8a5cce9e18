// Stand-in for the native model engine (nvdb): FeatureTypeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native FeatureTypeSet: a set of feature types. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct FeatureTypeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
