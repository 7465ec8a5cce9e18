// Stand-in for the native model engine (nvdb): TaskManager, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native TaskManager: the task tree of a model. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct TaskManager
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
