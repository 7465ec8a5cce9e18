/*
 * Lists eight composite member kinds (2D and 3D points, curves and surfaces, plus solid and
 * annotation), valued 0 to 7.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    public enum CompositeMemberType
    {
        point2d,
        point3d,
        curve2d,
        curve3d,
        surface2d,
        surface3d,
        solid,
        annotation
    }
}
