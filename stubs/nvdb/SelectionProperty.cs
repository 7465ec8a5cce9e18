// Stand-in for the native model engine (nvdb): SelectionProperty, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native SelectionProperty: a stored selection. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct SelectionProperty
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
