// Stand-in for the native model engine (nvdb): MultiCurveSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native MultiCurveSet: a multi-curve geometry. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct MultiCurveSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
