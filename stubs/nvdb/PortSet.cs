// Stand-in for the native model engine (nvdb): PortSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native PortSet: the ports of network elements. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct PortSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
