// Stand-in for the native model engine (nvdb): CRSPackageSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native CRSPackageSet: the coordinate system packages of a model. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct CRSPackageSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
