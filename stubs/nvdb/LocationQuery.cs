// Stand-in for the native model engine (nvdb): LocationQuery, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native LocationQuery: where a query looks (LocationQueryData). Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct LocationQuery
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
