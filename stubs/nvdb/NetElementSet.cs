// Stand-in for the native model engine (nvdb): NetElementSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native NetElementSet: a set of network elements. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct NetElementSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
