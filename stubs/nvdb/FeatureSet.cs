// Stand-in for the native model engine (nvdb): FeatureSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native FeatureSet: a set of features of a project. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct FeatureSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
