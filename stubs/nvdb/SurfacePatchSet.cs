// Stand-in for the native model engine (nvdb): SurfacePatchSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native SurfacePatchSet: the patches of a surface. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct SurfacePatchSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
