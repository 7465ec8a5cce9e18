// Stand-in for the native model engine (nvdb): FeatureIdConversionSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native FeatureIdConversionSet: a map of old to new feature ids. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct FeatureIdConversionSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
