// Stand-in for the native model engine (nvdb): DesignCurve, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native DesignCurve: a design (alignment) curve. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct DesignCurve
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
