// Stand-in for the native model engine (nvdb): StructAttributeComparison, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native StructAttributeComparison: a comparison of a struct attribute. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct StructAttributeComparison
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
