// Stand-in for the native model engine's math library (Quadri::Math): Point2D, written from what our callers use.

namespace Quadri.Math
{
    /// <summary>The native 2D point.</summary>
    public struct Point2D
    {
        public double X;
        public double Y;
    }
}
