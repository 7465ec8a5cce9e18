/*
 * Twenty-one spatial kinds with implicit values 0 to 20, so inserting a member shifts every later
 * value; anyType is 0 and is therefore the default.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    public enum SpatialType
    {
        anyType,
        point2D,
        point3D,
        curve2D,
        curve3D,
        surface2D,
        surface3D,
        multiPoint2D,
        multiPoint3D,
        designPoint2D,
        designPoint3D,
        designCurve2D,
        designCurve3D,
        solid,
        multiSurface2D,
        multiSurface3D,
        multiCurve2D,
        multiCurve3D,
        annotation,
        isoLine,
        composite
    }
}
