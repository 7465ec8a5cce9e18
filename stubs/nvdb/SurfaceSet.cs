// Stand-in for the native model engine (nvdb): SurfaceSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native SurfaceSet: a set of surfaces. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct SurfaceSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
