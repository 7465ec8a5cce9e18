// Stand-in for the native model engine (nvdb): the kinds of locational attribute (extent).

namespace nvdb
{
    /// <summary>
    /// How a locational attribute places a feature on the network: at a point or along a stretch of a reference
    /// link, as a list of such extents, on a node, or as a turn through a node.
    /// </summary>
    public enum ExtentType
    {
        Point,
        Line,
        List,
        NetNode,
        Turn
    }
}
