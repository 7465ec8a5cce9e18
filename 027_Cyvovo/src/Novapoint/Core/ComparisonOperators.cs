namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The operators of a value comparison in a condition.
    /// </summary>
    public enum ComparisonOperators
    {
        Equal = 0,
        NotEqual,
        LessThan,
        LessThanOrEqual,
        GreaterThan,
        GreaterThanOrEqual,
        In,
        Between,
        Exists
    }
}
