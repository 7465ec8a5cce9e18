namespace structure
{
    /// <summary>
    /// An inner tunnel profile of a reference line: the clear profile of the tunnel over a chainage
    /// range.
    /// </summary>
    public interface IBaseInnerTunnelProfileWrapper : IAbstractProfileWrapper
    {
        void CopyParameters(IAbstractProfileWrapper from);
        double FromChainage { get; }

        double ToChainage { get; }
        double RotAngle { get; }
    }
}
