// Stand-in for the native model engine (nvdb): one feature of a project's database.

namespace nvdb
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A feature: its id, feature type, guid and name, its attribute values by attribute type id and its geometry
    /// (the points of each spatial attribute, x, y, z) by attribute type id.
    /// </summary>
    public sealed class FeatureData
    {
        public int Id;
        public int FeatureTypeId;
        public Guid Guid;
        public string Name = string.Empty;
        public bool IsDirty;
        public readonly SortedDictionary<int, object> Attributes = new SortedDictionary<int, object>();
        public readonly SortedDictionary<int, List<double[]>> Geometry = new SortedDictionary<int, List<double[]>>();
    }
}
