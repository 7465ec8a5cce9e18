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
            Equal,
            /// <summary>Greater by more than the tolerance.</summary>
            GreaterThan,
            /// <summary>Greater, or equal within the tolerance.</summary>
            GreaterThanEquals,
            /// <summary>Less by more than the tolerance.</summary>
            LessThan,
            /// <summary>Less, or equal within the tolerance.</summary>
            LessThanEquals
        }

        /// <summary>
        /// Compares <paramref name="a"/> with <paramref name="b"/> by <paramref name="op"/>:
        /// numbers at most <paramref name="tolerance"/> apart are equal.
        /// </summary>
        public static bool compare(double a, CompareOperator op, double b, double tolerance)
        {
            bool equal = System.Math.Abs(a - b) <= tolerance;
            switch (op)
            {
                case CompareOperator.GreaterThan:
                    return !equal && a > b;
                case CompareOperator.GreaterThanEquals:
                    return equal || a > b;
                case CompareOperator.LessThan:
                    return !equal && a < b;
                case CompareOperator.LessThanEquals:
                    return equal || a < b;
                default:
                    return equal;
            }
        }
    }
}
