// Stand-in for the native model engine (nvdb): SolidPartSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native SolidPartSet: the parts of a solid. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct SolidPartSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
