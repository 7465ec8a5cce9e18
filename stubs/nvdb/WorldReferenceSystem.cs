// Stand-in for the native model engine (nvdb): WorldReferenceSystem, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native WorldReferenceSystem: the coordinate reference systems of a project (its ProjectData). Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct WorldReferenceSystem
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
