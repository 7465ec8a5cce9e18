// Stand-in for the native model engine (nvdb): what a comparison of a composite (list or struct) attribute holds.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>
    /// A comparison of a composite attribute: the compared attribute type and the comparisons of its elements
    /// (by position for a list, by sub-attribute for a struct).
    /// </summary>
    public sealed class CompositeComparisonData
    {
        public int AttributeTypeId;
        public readonly List<object> Comparisons = new List<object>();
    }
}
