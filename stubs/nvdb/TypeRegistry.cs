// Stand-in for the native model engine (nvdb): TypeRegistry, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native TypeRegistry: the feature catalogue (type registry) of a model. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct TypeRegistry
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
