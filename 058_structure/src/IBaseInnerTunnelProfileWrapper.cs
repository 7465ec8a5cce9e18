using System;

namespace structure
{
    /// <summary>
    /// An inner tunnel profile of a reference line: the clear profile of the tunnel over a chainage
    /// range, and how it turns with the road's crossfall (about which road surface points).
    /// </summary>
    public interface IBaseInnerTunnelProfileWrapper : IAbstractProfileWrapper, IDisposable
    {
        void CopyParameters(IAbstractProfileWrapper from);
        double FromChainage { get; set; }

        double ToChainage { get; set; }
        double RotAngle { get; }
        int RefLineNo { get; set; }
        string ProfileProperName { get; }
        string ElementDescription { get; }
        double TunnelRotationLeftPoint { get; set; }
        double TunnelRotationRightPoint { get; set; }
        double NeutralContractionPoint { get; set; }
        double BaseLineRoadPoint { get; set; }
        int LeftWallRotationMode { get; set; }
        int RightWallRotationMode { get; set; }
        double LeftWallRotationLeftPoint { get; set; }
        double LeftWallRotationRightPoint { get; set; }
        double RightWallRotationLeftPoint { get; set; }
        double RightWallRotationRightPoint { get; set; }
        bool FreeUnmanagedResources { set; }
        IBaseInnerTunnelProfileWrapper CloneElement();
        BasePolyLine GetInnerTunnelProfilePolyLine();
    }
}
