// Stand-in for the native model engine's math library (Quadri::Math): Polygon2D, written from what our callers use.

namespace Quadri.Math
{
    /// <summary>The native 2D polygon, reached through a pointer.</summary>
    public struct Polygon2D
    {
    }
}
