namespace Cyvovo.Core.Math
{
    /// <summary>
    /// Comparison of measured numbers.
    /// </summary>
    public static class Math3DUtilities
    {
        /// <summary>Numbers closer than this count as equal.</summary>
        public const double Epsilon = 1e-9;

        /// <summary>
        /// True when <paramref name="a"/> and <paramref name="b"/> are less than
        /// <see cref="Epsilon"/> apart.
        /// </summary>
        public static bool AreEqual(double a, double b)
        {
            return System.Math.Abs(a - b) < Epsilon;
        }

        /// <summary>
        /// True when <paramref name="a"/> and <paramref name="b"/> are less than
        /// <paramref name="tolerance"/> apart.
        /// </summary>
        public static bool AreEqual(double a, double b, double tolerance)
        {
            return System.Math.Abs(a - b) < tolerance;
        }
    }
}
