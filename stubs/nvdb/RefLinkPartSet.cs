// Stand-in for the native model engine (nvdb): RefLinkPartSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native RefLinkPartSet: a set of reference link parts. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct RefLinkPartSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
