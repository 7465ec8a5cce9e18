// Stand-in for the native model engine (nvdb): SpatialType, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The kind of a spatial attribute. Its numbers are the bit positions of the managed QuadriSpatialType flags, which
    /// our wrappers convert to and from it by number.
    /// </summary>
    public enum SpatialType
    {
    }
}
