// Stand-in for the native model engine (nvdb): one net element (reference link or node) of a project's database.

namespace nvdb
{
    /// <summary>
    /// A net element: its id, its guid (its id across models), its net element type, whether it is a node (else a reference link), the feature it was
    /// made from (0 for none) its geometry, the points (x, y, z) of the link, and
    /// whether it changed since it was last saved (and was ever saved) and whether it is locked read-only; its topology
    /// level (0 for a top level link, higher for detailed links), its ports, the parts of a reference link, and the
    /// dates a node's version is valid between.
    /// </summary>
    public sealed class NetElementData
    {
        public int Id;
        public System.Guid Guid = System.Guid.NewGuid();
        public int NetElementTypeId;
        public bool IsNode;
        public int FeatureId;
        public double[][] Points = new double[0][];
        public bool IsDirty;
        public bool IsSaved;
        public int TopologyLevel;
        public readonly System.Collections.Generic.List<PortData> Ports = new System.Collections.Generic.List<PortData>();
        public readonly System.Collections.Generic.List<RefLinkPartData> Parts = new System.Collections.Generic.List<RefLinkPartData>();
        public System.DateTime? StartDate;
        public System.DateTime? EndDate;
        public bool IsReadOnly;
        /// <summary>The field code (numeric) of the net element: the kind of line it is, e.g. the type of the alignment it was made from.</summary>
        public int FieldCodeNumeric;
    }
}
