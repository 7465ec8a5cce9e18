// Stand-in for the native model engine (nvdb): StatisticalFeatureTypeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native StatisticalFeatureTypeSet: the feature type statistics of a model. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct StatisticalFeatureTypeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
