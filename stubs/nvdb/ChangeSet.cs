// Stand-in for the native model engine (nvdb): ChangeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native ChangeSet: the changes one save or update hands to the observers. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct ChangeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
