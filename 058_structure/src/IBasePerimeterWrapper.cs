using System;

namespace structure
{
    /// <summary>
    /// A perimeter of a reference line: the excavated outline of the tunnel over a chainage range,
    /// either a distance out from the inner tunnel profile or a parametric profile of its own.
    /// </summary>
    public interface IBasePerimeterWrapper : IAbstractProfileWrapper, IDisposable
    {
        double FromChainage { get; set; }
        double ToChainage { get; set; }
        int RefLineNo { get; set; }
        PerimeterTypeDefs.PerimeterTypes_e PerimeterType { get; set; }
        double Distance { get; set; }
        bool OffsetStraightWallLeft { get; set; }
        bool OffsetStraightWallRight { get; set; }
        string ElementDescription { get; }
        bool FreeUnmanagedResources { set; }
        void CopyParameters(IAbstractProfileWrapper from);
        IBasePerimeterWrapper CloneElement();
    }
}
