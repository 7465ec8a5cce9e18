// Stand-in for the native model engine (nvdb): RoadRefSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native RoadRefSet: a set of road references. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct RoadRefSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
