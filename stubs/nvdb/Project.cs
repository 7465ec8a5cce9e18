// Stand-in for the native model engine (nvdb): Project, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native Project: the database of a project (ProjectData). Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct Project
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
