// Stand-in for the native model engine (nvdb): GenericSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native GenericSet: the base of every set of model objects. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct GenericSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
