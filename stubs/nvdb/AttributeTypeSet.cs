// Stand-in for the native model engine (nvdb): AttributeTypeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native AttributeTypeSet: the attribute types of a feature type. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct AttributeTypeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
