// Stand-in for the native model engine (nvdb): ShapeAttributeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native ShapeAttributeSet: the shape attributes of a feature. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct ShapeAttributeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
