// Stand-in for the native model engine (nvdb): one net element (reference link or node) of a project's database.

namespace nvdb
{
    /// <summary>
    /// A net element: its id, its net element type, whether it is a node (else a reference link), the feature it was
    /// made from (0 for none) its geometry, the points (x, y, z) of the link, and
    /// whether it changed since it was last saved (and was ever saved) and whether it is locked read-only.
    /// </summary>
    public sealed class NetElementData
    {
        public int Id;
        public int NetElementTypeId;
        public bool IsNode;
        public int FeatureId;
        public double[][] Points = new double[0][];
        public bool IsDirty;
        public bool IsSaved;
        public bool IsReadOnly;
    }
}
