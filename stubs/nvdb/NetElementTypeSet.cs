// Stand-in for the native model engine (nvdb): NetElementTypeSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native NetElementTypeSet: the network element types of a model. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct NetElementTypeSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
