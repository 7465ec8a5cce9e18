// Stand-in for the native model engine (nvdb): RefLinkToFeature, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native RefLinkToFeature: the link of a reference link to a feature. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct RefLinkToFeature
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
