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
            Equal,
            Less,
            LessOrEqual,
            Greater,
            GreaterOrEqual
        }

        /// <summary>
        /// Compares <paramref name="a"/> with <paramref name="b"/>, taking numbers less than
        /// <paramref name="tolerance"/> apart as equal: Equal holds within the tolerance, Less and
        /// Greater only beyond it.
        /// </summary>
        public static bool compare(double a, CompareOperator op, double b, double tolerance)
        {
            bool equal = System.Math.Abs(a - b) <= tolerance;
            switch (op)
            {
                case CompareOperator.Equal:
                    return equal;
                case CompareOperator.Less:
                    return !equal && a < b;
                case CompareOperator.LessOrEqual:
                    return equal || a < b;
                case CompareOperator.Greater:
                    return !equal && a > b;
                default:
                    return equal || a > b;
            }
        }
    }
}
