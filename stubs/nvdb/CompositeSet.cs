// Stand-in for the native model engine (nvdb): CompositeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native CompositeSet: a composite (struct/list) attribute value. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct CompositeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
