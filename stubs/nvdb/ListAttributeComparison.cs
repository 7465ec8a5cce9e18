// Stand-in for the native model engine (nvdb): ListAttributeComparison, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native ListAttributeComparison: a comparison of a list attribute. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct ListAttributeComparison
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
