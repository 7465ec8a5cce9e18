// Stand-in for the native model engine (nvdb): CompositeComparisonBase, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native CompositeComparisonBase: the base of a comparison of a composite attribute. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store, which keeps its <see cref="CompositeComparisonData"/>.
    /// </summary>
    public struct CompositeComparisonBase
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
