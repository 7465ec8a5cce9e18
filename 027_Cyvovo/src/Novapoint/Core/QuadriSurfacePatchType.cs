namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a surface patch; converted to and from the engine's nvdb.SurfacePatchType by name.
    /// </summary>
    public enum QuadriSurfacePatchType
    {
        SURFACEPATCH_TIN_T = 0,
        SURFACEPATCH_GRID_T,
        SURFACEPATCH_POLYGON_T,
        SURFACEPATCH_POINTCLOUD_T,
        SURFACEPATCH_POINTCLOUD_4D_T,
        SURFACEPATCH_ASSOCIATION_T,
        PLANE = SURFACEPATCH_POLYGON_T,
        QuadriSurfacePatchOuterBoundary = SURFACEPATCH_POLYGON_T
    }
}
