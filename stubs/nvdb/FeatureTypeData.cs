// Stand-in for the native model engine (nvdb): a feature type of a type registry.

namespace nvdb
{
    using System.Collections.Generic;

    /// <summary>A feature type: its id, its name, its description, the feature type it specialises (0 for none), whether it is abstract (no feature is made of it), whether the engine derives its features, its category (0 plain, 1 leader line, 2 sub-model elements), its attribute types by id, and its locational attribute types by id.</summary>
    public sealed class FeatureTypeData
    {
        public int Id;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public int SuperTypeId;
        public bool IsAbstract;
        public bool IsDerived;
        /// <summary>Whether the catalogue locks the type's features against editing, and whether the type keeps its versions simply (one version, edited in place).</summary>
        public bool IsReadOnly;
        public bool IsSimpleVersionOn;
        public int Category;
        public readonly SortedDictionary<int, AttributeTypeData> AttributeTypes = new SortedDictionary<int, AttributeTypeData>();
        public readonly SortedDictionary<int, LocationalAttributeTypeData> LocationalAttributeTypes = new SortedDictionary<int, LocationalAttributeTypeData>();
    }
}
