// Stand-in for the native model engine (nvdb): SpatialAttributeTypeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native SpatialAttributeTypeSet: the spatial attribute types of a feature type. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct SpatialAttributeTypeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
