// Stand-in for the native model engine (nvdb): LocationalAttributeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native LocationalAttributeSet: the locational attributes of a feature. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct LocationalAttributeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
