namespace Quadri.Math
{
    /// <summary>
    /// Comparison of measured numbers within a tolerance.
    /// </summary>
    public static class Numbers
    {
        /// <summary>How two numbers are compared.</summary>
        public enum CompareOperator
        {
            /// <summary>Equal within the tolerance.</summary>
            Equal
        }

        /// <summary>
        /// Compares <paramref name="a"/> with <paramref name="b"/> by <paramref name="op"/>:
        /// numbers at most <paramref name="tolerance"/> apart are equal.
        /// </summary>
        public static bool compare(double a, CompareOperator op, double b, double tolerance)
        {
            return System.Math.Abs(a - b) <= tolerance;
        }
    }
}
