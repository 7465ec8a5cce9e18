namespace structure
{
    /// <summary>
    /// An inner tunnel profile of a reference line: the clear profile of the tunnel over a chainage
    /// range.
    /// </summary>
    public interface IBaseInnerTunnelProfileWrapper
    {
        ProfileTypeDefs.ProfileTypes_e ProfileType { get; set; }
        void CopyParameters(IAbstractProfileWrapper from);
        double FromChainage { get; }

        double ToChainage { get; }
        double RotAngle { get; }
    }
}
