namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a comparison in a feature condition: on a plain, a list or a struct attribute.
    /// </summary>
    public enum QuadriComparisonType
    {
        AttributeComparison = 0,
        ListattributeComparison,
        StructattributeComparison,
        UniqueComparison,
        T_BASIC = AttributeComparison,
        T_LIST = ListattributeComparison,
        T_STRUCT = StructattributeComparison,
        Comparison = AttributeComparison,
        QuadriAttributeComparison = AttributeComparison,
        QuadriStructAttributeComparison = StructattributeComparison
    }
}
