// Stand-in for the native model engine (nvdb): the locational attributes a LocationalAttributeSet stands for.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>
    /// The locational attributes of a feature, reference link part or list extent, in order; the types they may
    /// have; the one the set currently points at; and the feature whose change they are (null for none).
    /// </summary>
    public sealed class LocationalAttributeSetData
    {
        public readonly List<LocationalAttributeData> Items;
        public readonly SortedDictionary<int, LocationalAttributeTypeData> Types;
        public int Current;
        public FeatureData Feature;

        public LocationalAttributeSetData(List<LocationalAttributeData> items, SortedDictionary<int, LocationalAttributeTypeData> types)
        {
            Items = items;
            Types = types;
        }

        /// <summary>The attribute the set points at.</summary>
        public LocationalAttributeData CurrentItem
        {
            get { return Items[Current]; }
        }
    }
}
