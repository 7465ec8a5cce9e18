namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// How the parts of a feature filter are combined: all must hold (And) or one must (Or).
    /// </summary>
    public enum QuadriLogicalOperators
    {
        And = 0,
        Or,
        qAND = And,
        qloAnd = And,
        qOR = Or,
        loOR = Or
    }
}
