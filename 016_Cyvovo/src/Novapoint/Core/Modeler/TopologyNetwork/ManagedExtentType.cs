namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// The kinds of placement the locating machines handle: at a point, at several points, along a stretch, as a
    /// turn over a node, or on a node. The road object editors name them by the object's natural extent (MET_...):
    /// a line, a point, a start and end point pair, and kinds of object the model has no extent for (ladder, area,
    /// linear, partial, exit); Unknown when an object has none.
    /// </summary>
    public enum ManagedExtentType
    {
        Point,
        MultiPoint,
        Line,
        Turn,
        NetNode,
        Unknown,
        MET_Ladder,
        MET_Area,
        MET_Linear,
        MET_Partial,
        MET_Exit,
        MET_Point = Point,
        MET_Line = Line,
        MET_StartEndExtent = MultiPoint
    }
}
