// Stand-in for the native model engine (nvdb): an attribute type of a feature type.

namespace nvdb
{
    /// <summary>
    /// An attribute type: its id, its name, the type of its value and, for a spatial attribute, its spatial type
    /// (a bit position, -1 for a plain attribute).
    /// </summary>
    public sealed class AttributeTypeData
    {
        public int Id;
        public string Name = string.Empty;
        public ValueType ValueType = ValueType.VALUE_NULL_T;
        public int SpatialType = -1;

        /// <summary>True for an attribute that holds geometry.</summary>
        public bool IsSpatial
        {
            get { return SpatialType >= 0; }
        }
    }
}
