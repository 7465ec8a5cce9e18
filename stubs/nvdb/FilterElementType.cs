// Stand-in for the native model engine (nvdb): FilterElementType, written from what our callers use.

namespace nvdb
{
    /// <summary>The kind of an element of a feature filter.</summary>
    public enum FilterElementType
    {
        LOCATIONCOMPARISON,
        FEATURECOMPARISON,
        LOGICALENTITY,
        SUBQUERY,
        LOCATIONRULE,
        SHAPEATTRIBUTECOMPARISON,
        LOCATIONREQUEST,
        ROADREFSET,
        STRUCTCOMPARISON,
        LISTCOMPARISON,
    }
}
