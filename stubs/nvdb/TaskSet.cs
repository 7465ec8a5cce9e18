// Stand-in for the native model engine (nvdb): TaskSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native TaskSet: a set of task definitions. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct TaskSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
