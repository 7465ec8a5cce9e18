// Stand-in for the native model engine (nvdb): FeatureComparison, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native FeatureComparison: one comparison of a feature filter. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct FeatureComparison
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
