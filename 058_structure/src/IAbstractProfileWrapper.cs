namespace structure
{
    /// <summary>
    /// A tunnel profile of any role (inner tunnel profile, perimeter, library profile): its name
    /// and its shape: its type and, for a parametric profile, the parameters another profile can
    /// take (CopyParameters).
    /// </summary>
    public interface IAbstractProfileWrapper
    {
        string Name { get; set; }
        ProfileTypeDefs.ProfileTypes_e ProfileType { get; set; }
        bool CurvedWalls { get; set; }
        bool FlatRoof { get; set; }
        bool TransitionCurves { get; set; }
        double RoadWidth { get; set; }
        double WallHeight { get; set; }
        double WallRadius { get; set; }
        double RoofRadius { get; set; }
        double TransitionRadius { get; set; }
        double ArcCenterHeight { get; set; }
        double AngleAlpha { get; set; }
        double DeltaAlpha { get; set; }
        int TunnelRotationMode { get; set; }
        int SelectionForStraightWalls { get; set; }
        double RoadConnectionLeftPoint { get; set; }
        double RoadConnectionRightPoint { get; set; }
    }
}
