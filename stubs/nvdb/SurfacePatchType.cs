// Stand-in for the native model engine (nvdb): SurfacePatchType, written from what our callers use.

namespace nvdb
{
    /// <summary>The kind of a surface patch.</summary>
    public enum SurfacePatchType
    {
        SURFACEPATCH_UNDEFINED_T,
        SURFACEPATCH_TIN_T,
        SURFACEPATCH_GRID_T,
        SURFACEPATCH_POLYGON_T,
        SURFACEPATCH_POINTCLOUD_T,
        SURFACEPATCH_POINTCLOUD_4D_T,
        SURFACEPATCH_ASSOCIATION_T,
    }
}
