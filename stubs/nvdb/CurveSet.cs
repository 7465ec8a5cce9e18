// Stand-in for the native model engine (nvdb): CurveSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native CurveSet: a set of curves. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct CurveSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
