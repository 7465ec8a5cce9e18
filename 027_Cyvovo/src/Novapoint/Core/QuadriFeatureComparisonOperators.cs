namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The operators of a comparison of a feature's attribute or property with a value.
    /// </summary>
    public enum QuadriFeatureComparisonOperators
    {
        Undefined = 0,
        Equal,
        NotEqual,
        Less,
        Greater,
        LessOrEqual,
        GreaterOrEqual,
        Like,
        LikeCaseInsensitive,
        IsNull,
        IsNotNull,
        IsEmpty,
        IsNotEmpty,
        CONTAINS,
        qEXIST,
        EQUAL = Equal
    }
}
