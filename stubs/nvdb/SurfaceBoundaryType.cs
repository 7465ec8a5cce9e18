// Stand-in for the native model engine (nvdb): SurfaceBoundaryType, written from what our callers use.

namespace nvdb
{
    /// <summary>The kind of the boundary of a surface.</summary>
    public enum SurfaceBoundaryType
    {
        SURFACEBOUNDARY_UNDEFINED_T,
        SURFACEBOUNDARY_UNKNOWN_T,
        SURFACEBOUNDARY_BOUNDARYCURVE_T,
        SURFACEBOUNDARY_SPATIALPRIMITIVE_T,
        SURFACEBOUNDARY_POINTCLOUD_T,
    }
}
