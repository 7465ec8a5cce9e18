// Stand-in for the native model engine (nvdb): TaskTypeSelectionProperty, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native TaskTypeSelectionProperty: the task types a selection is limited to. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct TaskTypeSelectionProperty
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
