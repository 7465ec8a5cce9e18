// Stand-in for the native model engine (nvdb): BinaryOperator, written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The operator of a comparison in a feature query. Our wrappers name the operators in two spellings; both name
    /// the same value.
    /// </summary>
    public enum BinaryOperator
    {
        UNDEFINED,
        EQUAL,
        NOT_EQUAL,
        LESS,
        GREATER,
        LESS_OR_EQUAL,
        GREATER_OR_EQUAL,
        LIKE,
        LIKE_CASE_INSENSITIVE,
        IS_NULL,
        IS_NOT_NULL,
        INVALIDBINARYOPERATOR = UNDEFINED,
        NOTEQUAL = NOT_EQUAL,
        LESSOREQUAL = LESS_OR_EQUAL,
        GREATEROREQUAL = GREATER_OR_EQUAL,
        ISNULL = IS_NULL,
        ISNOTNULL = IS_NOT_NULL,
    }
}
