namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a surface boundary; converted to and from the engine's nvdb.SurfaceBoundaryType by name.
    /// </summary>
    public enum QuadriSurfaceBoundaryType
    {
        UNKNOWN_T = 0,
        BOUNDARYCURVE_T,
        SPATIALPRIMITIVE_T,
        POINTCLOUD_T,
        None = UNKNOWN_T,
        Outer = BOUNDARYCURVE_T,
        CurveSet = BOUNDARYCURVE_T,
        LINESTRING_AS_CURVE_SET = BOUNDARYCURVE_T,
        POLYGON = SPATIALPRIMITIVE_T
    }
}
