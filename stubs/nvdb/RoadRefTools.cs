// Stand-in for the native model engine (nvdb): RoadRefTools, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native road reference tools. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct RoadRefTools
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
