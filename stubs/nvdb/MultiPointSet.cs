// Stand-in for the native model engine (nvdb): MultiPointSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native MultiPointSet: a multi-point geometry. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct MultiPointSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
