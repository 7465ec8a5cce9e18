// Stand-in for the native model engine (nvdb): a locational attribute type of a feature type.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>
    /// A locational attribute type: its id, name and kind of extent, and for a list extent the types of the extents
    /// it holds.
    /// </summary>
    public sealed class LocationalAttributeTypeData
    {
        public int Id;
        public string Name = string.Empty;
        public ExtentType ExtentType;
        public readonly SortedDictionary<int, LocationalAttributeTypeData> SubTypes = new SortedDictionary<int, LocationalAttributeTypeData>();
    }
}
