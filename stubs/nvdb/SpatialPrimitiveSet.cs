// Stand-in for the native model engine (nvdb): SpatialPrimitiveSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native SpatialPrimitiveSet: a set of spatial primitives. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct SpatialPrimitiveSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
