// Stand-in for the native model engine (nvdb): SurfaceType, written from what our callers use.

namespace nvdb
{
    /// <summary>Whether a surface ring is the exterior or an interior (hole).</summary>
    public enum SurfaceType
    {
        SURFACE_EXTERIOR_SINGLE,
        SURFACE_INTERIOR,
    }
}
