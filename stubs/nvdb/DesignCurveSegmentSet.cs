// Stand-in for the native model engine (nvdb): DesignCurveSegmentSet, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The native DesignCurveSegmentSet: the segments of a design curve. Our wrappers hold it by pointer; it is a handle into the engine's in-memory store.
    /// </summary>
    public struct DesignCurveSegmentSet
    {
        /// <summary>Key of the object in <see cref="NativeStore"/>.</summary>
        public int Handle;
    }
}
