// Stand-in for the native model engine (nvdb): an attribute type of a feature type.

namespace nvdb
{
    /// <summary>
    /// An attribute type: its id, its name, the type of its value and, for a spatial attribute, its spatial type
    /// (a bit position, -1 for a plain attribute); a struct attribute has sub-attribute types, a list attribute
    /// the one type of its elements, an enum attribute
    /// its legal values (id and text), an association attribute the feature type it points at and how the feature
    /// relates to it (its affiliation, by name; empty for a plain reference). Decimals, unit, format and largest value
    /// say how a value is shown; the limits (smallest and largest value, when the type has them) what a value may be.
    /// </summary>
    public sealed class AttributeTypeData
    {
        public readonly System.Collections.Generic.SortedDictionary<int, AttributeTypeData> SubTypes = new System.Collections.Generic.SortedDictionary<int, AttributeTypeData>();
        public readonly System.Collections.Generic.SortedDictionary<int, string> LegalValues = new System.Collections.Generic.SortedDictionary<int, string>();
        public int Id;
        public string Name = string.Empty;
        /// <summary>What the catalogue tells of the attribute type.</summary>
        public string Description = string.Empty;
        public ValueType ValueType = ValueType.VALUE_NULL_T;
        public int SpatialType = -1;
        public bool IsList;
        public int Decimals = 2;
        public string Unit = string.Empty;
        public string Format = string.Empty;
        public int? MaxValue;
        public double? MinLimit;
        public double? MaxLimit;
        public int AssociatedFeatureTypeId;
        public string Affiliation = string.Empty;

        /// <summary>True for an attribute that holds geometry.</summary>
        public bool IsSpatial
        {
            get { return SpatialType >= 0; }
        }
    }
}
