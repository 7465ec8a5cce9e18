/*
 * Names the geometry kinds of spatial attributes as one-bit flags, so several kinds can be
 * combined or tested with bitwise operations. The nineteen members after NonSpatial are distinct
 * powers of two, from 1 up to 262144. Every later name is either an alias for one of them or an OR
 * of several. Because aliases share values, Enum.ToString may return any one of the names of such
 * a value, so compare values rather than text.
 */
using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kinds of geometry a spatial attribute holds, as flags: each kind is one bit, whose position is the
    /// engine's nvdb.SpatialType (see QuadriSpatialTypeHelper). The other names stand for the same kinds.
    /// </summary>
    [Flags]
    public enum QuadriSpatialType
    {
        /// <summary>
        /// NonSpatial is zero, so HasFlag(NonSpatial) is true for every value; test it with
        /// equality instead.
        /// </summary>
        NonSpatial = 0,
        POINT2D_T = 1,
        POINT3D_T = 2,
        CURVE2D_T = 4,
        CURVE3D_T = 8,
        SURFACE2D_T = 16,
        SURFACE3D_T = 32,
        ANNOTATION_T = 64,
        MULTIPOINT_2D = 128,
        MULTIPOINT_3D = 256,
        MULTICURVE_2D = 512,
        MULTICURVE_3D = 1024,
        MULTISURFACE_2D = 2048,
        MULTISURFACE_3D = 4096,
        DESIGN_CURVE_2D = 8192,
        DESIGN_CURVE_3D = 16384,
        PROFILE_CURVE_2D = 32768,
        SOLID = 65536,
        MULTISOLID = 131072,
        TIN = 262144,
        POINT_2D = POINT2D_T,
        POINT_3D = POINT3D_T,
        CURVE_2D = CURVE2D_T,
        CURVE_3D = CURVE3D_T,
        SURFACE_2D = SURFACE2D_T,
        SURFACE_3D = SURFACE3D_T,
        Coordinate2D = POINT2D_T,
        Coordinate3D = POINT3D_T,
        SpatialPoint3D = POINT3D_T,
        Linear2D = CURVE2D_T,
        Linear3D = CURVE3D_T,
        SpatialCurve3D = CURVE3D_T,
        Surface2D = SURFACE2D_T,
        Surface3D = SURFACE3D_T,
        MultiPoint2D = MULTIPOINT_2D,
        MultiPoint3D = MULTIPOINT_3D,
        Solid = SOLID,
        Volume = SOLID,
        /// <summary>
        /// Point is 1 | 2 = 3, so (value &amp; Point) != 0 holds for both a 2D and a 3D point.
        /// </summary>
        Point = POINT2D_T | POINT3D_T,
        Curve = CURVE2D_T | CURVE3D_T,
        Surface = SURFACE2D_T | SURFACE3D_T,
        MultiSurface = MULTISURFACE_2D | MULTISURFACE_3D,
        /// <summary>
        /// Geometry sets all nineteen kind bits, giving 524287 (2^19 - 1), so it leaves out only
        /// NonSpatial.
        /// </summary>
        Geometry = POINT2D_T | POINT3D_T | CURVE2D_T | CURVE3D_T | SURFACE2D_T | SURFACE3D_T | ANNOTATION_T | MULTIPOINT_2D | MULTIPOINT_3D | MULTICURVE_2D | MULTICURVE_3D | MULTISURFACE_2D | MULTISURFACE_3D | DESIGN_CURVE_2D | DESIGN_CURVE_3D | PROFILE_CURVE_2D | SOLID | MULTISOLID | TIN
    }
}
