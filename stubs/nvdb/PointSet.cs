// Stand-in for the native model engine (nvdb): PointSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native PointSet: the points of a point attribute. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct PointSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
