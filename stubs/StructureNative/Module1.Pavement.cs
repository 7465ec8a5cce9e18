// Stand-in for the native tunnel structure library: a pavement's settings as the BasePavement
// wrapper in 058_structure calls them, kept in the object's NativeRecord.
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    /// <summary>CBasePavement.SetCurbStone: the pavement keeps its own copy (none for null).</summary>
    public static void kqp(CBasePavement* @this, CBaseCurbStone* curb)
    {
        if (NativeRecord.Has(@this, "CurbStone"))
            NativeHeap.Delete((void*)NativeRecord.Get<System.IntPtr>(@this, "CurbStone"));
        if (curb == null)
            NativeRecord.Clear(@this, "CurbStone");
        else
            NativeRecord.Set(@this, "CurbStone", (System.IntPtr)NativeRecord.Clone(curb));
    }

    /// <summary>CBasePavement.SetRoadConnectionSurfaceNo</summary>
    public static void kqn(CBasePavement* @this, double roadSurfaceNo) => NativeRecord.Set(@this, "RoadConnectionSurfaceNo", roadSurfaceNo);

    /// <summary>CBasePavement.SetRotationType</summary>
    public static void kqg(CBasePavement* @this, CBasePavement.RotationTypes type) => NativeRecord.Set(@this, "RotationType", type);

    /// <summary>CBasePavement.GetRotationType</summary>
    public static CBasePavement.RotationTypes kqh(CBasePavement* @this) => NativeRecord.Get<CBasePavement.RotationTypes>(@this, "RotationType");

    /// <summary>CStructureElement.MonitorPolyLines: the element's polylines are kept up to date with it from now on.</summary>
    public static void kpq(CStructureElement* @this) => NativeRecord.Set(@this, "MonitorPolyLines", true);
}
