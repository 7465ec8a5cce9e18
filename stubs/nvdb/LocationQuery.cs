// Stand-in for the native model engine (nvdb): LocationQuery, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native LocationQuery: a location (reference link) query. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct LocationQuery
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
