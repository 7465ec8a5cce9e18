namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// How a locational attribute places a feature on the network: at a point or along a stretch of a reference
    /// link, as a list of extents, on a node, or as a turn through a node (the engine's extent kinds, number for
    /// number).
    /// </summary>
    public enum QuadriExtentType
    {
        Point = 0,
        Line,
        List,
        NetNode,
        Turn,
        POINT = Point,
        PointExtentType = Point,
        LINE = Line,
        LineExtent = Line,
        LineExtentType = Line,
        Linear = Line,
        Segment = Line,
        ExtAttIsLineSection = Line,
        LIST = List,
        ListExtentType = List,
        ExtAttIsList = List,
        Multiple = List,
        TURN = Turn,
        TurnExtentType = Turn,
        // Files of other versions name some values by other names: those stand for the same value.
        LIST_OF_ATTRIBUTES = List,
        RefAndNrefExtent = List
    }
}
