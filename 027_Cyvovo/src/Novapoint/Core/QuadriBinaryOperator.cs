namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The operators of an attribute comparison; converted to and from the engine's nvdb.BinaryOperator by name.
    /// </summary>
    public enum QuadriBinaryOperator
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
        In,
        NotIn
    }
}
