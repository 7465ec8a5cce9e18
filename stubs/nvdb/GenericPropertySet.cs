// Stand-in for the native model engine (nvdb): GenericPropertySet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native GenericPropertySet: the generic (name/value) properties of an object. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct GenericPropertySet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
