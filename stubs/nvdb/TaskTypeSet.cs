// Stand-in for the native model engine (nvdb): TaskTypeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native TaskTypeSet: a set of task types (folders and definitions). Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct TaskTypeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
