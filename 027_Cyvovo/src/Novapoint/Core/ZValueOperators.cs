namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The operators of a condition on the height (Z) of a feature's geometry.
    /// </summary>
    public enum ZValueOperators
    {
        Equal = 0,
        NotEqual,
        LessThan,
        LessThanOrEqual,
        GreaterThan,
        GreaterThanOrEqual,
        Divisible
    }
}
