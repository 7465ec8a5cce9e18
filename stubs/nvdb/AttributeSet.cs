// Stand-in for the native model engine (nvdb): AttributeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native AttributeSet: the attribute values of one feature. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct AttributeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
