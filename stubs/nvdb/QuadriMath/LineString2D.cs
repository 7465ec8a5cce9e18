// Stand-in for the native model engine's math library (Quadri::Math): LineString2D, written from what our callers use.

namespace Quadri.Math
{
    /// <summary>
    /// The native 2D line string: a handle into the engine's in-memory store, whose value is the list of its points
    /// (x, y).
    /// </summary>
    public struct LineString2D
    {
        /// <summary>Key of the object in <see cref="nvdb.NativeStore"/>.</summary>
        public int Handle;
    }
}
