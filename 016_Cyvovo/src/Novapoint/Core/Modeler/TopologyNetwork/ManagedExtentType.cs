namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// The kinds of placement the locating machines handle: at a point, at several points, along a stretch, as a
    /// turn over a node, or on a node.
    /// </summary>
    public enum ManagedExtentType
    {
        Point,
        MultiPoint,
        Line,
        Turn,
        NetNode
    }
}
