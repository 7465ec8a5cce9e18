// Stand-in for the native model engine (nvdb): LocationalAttributeTypeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native LocationalAttributeTypeSet: the locational attribute types of a feature type. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct LocationalAttributeTypeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
