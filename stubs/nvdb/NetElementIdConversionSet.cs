// Stand-in for the native model engine (nvdb): NetElementIdConversionSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native NetElementIdConversionSet: a map of old to new net element ids. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct NetElementIdConversionSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
