// Stand-in for the native model engine (nvdb): one feature of a project's database.

namespace nvdb
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A feature: its id, feature type, guid and name, whether it changed since it was last saved (and was ever saved),
    /// whether validation found it incomplete, its phase and generic properties, whether it is locked read-only (the result of a read-only task), the dates its version is valid between, the
    /// task definitions that made it, and its attribute values by attribute type id; the value of a
    /// spatial attribute is its geometry, the points (x, y, z) of its parts (double[][][]); and its locational attributes.
    /// </summary>
    public sealed class FeatureData
    {
        public int Id;
        public int FeatureTypeId;
        public Guid Guid;
        public string Name = string.Empty;
        public bool IsDirty;
        public bool IsIncomplete;
        public bool IsSaved;
        public bool IsReadOnly;
        public DateTime? VersionStartDate;
        public DateTime? VersionEndDate;
        public readonly HashSet<int> TaskIds = new HashSet<int>();
        public readonly SortedDictionary<int, object> Attributes = new SortedDictionary<int, object>();
        public readonly List<LocationalAttributeData> LocationalAttributes = new List<LocationalAttributeData>();
        /// <summary>The feature's phase (its life-cycle state): a text, or "ENUM:" and the id of an enum value.</summary>
        public string Phase = string.Empty;
        /// <summary>The feature's generic (user-defined) properties: type and value by name.</summary>
        public readonly SortedDictionary<string, KeyValuePair<string, string>> GenericProperties = new SortedDictionary<string, KeyValuePair<string, string>>();
    }
}
