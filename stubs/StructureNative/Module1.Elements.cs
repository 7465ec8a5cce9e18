// Stand-in for the native tunnel structure library: the curb stones of a pavement and the section
// points of its polylines, as the BaseCurbStone and BaseSectPoint wrappers in 058_structure call
// them. Each value is kept in the object's NativeRecord.
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    /// <summary>CBaseCurbStone.GetRoadConnectionPointIndex</summary>
    public static int kbs(CBaseCurbStone* @this) => NativeRecord.Get<int>(@this, "RoadConnectionPointIndex");

    /// <summary>CBaseCurbStone.GetPavementConnectionPointIndex</summary>
    public static int kbr(CBaseCurbStone* @this) => NativeRecord.Get<int>(@this, "PavementConnectionPointIndex");

    /// <summary>CBaseCurbStone.SetRoadConnectionPointIndex</summary>
    public static void kbo(CBaseCurbStone* @this, int idx) => NativeRecord.Set(@this, "RoadConnectionPointIndex", idx);

    /// <summary>CBaseCurbStone.SetPavementConnectionPointIndex</summary>
    public static void kbp(CBaseCurbStone* @this, int idx) => NativeRecord.Set(@this, "PavementConnectionPointIndex", idx);

    /// <summary>CBaseSectPoint.SetNo: the point's number in its polyline.</summary>
    public static void kru(CBaseSectPoint* @this, double no) => NativeRecord.Set(@this, "No", no);

    /// <summary>CBaseSectPoint.GetNo</summary>
    public static double krt(CBaseSectPoint* @this) => NativeRecord.Get<double>(@this, "No");

    /// <summary>CBaseSectPoint.GetX: the x the point was given, else the value passed.</summary>
    public static double kro(CBaseSectPoint* @this, double unset) => NativeRecord.Has(@this, "X") ? NativeRecord.Get<double>(@this, "X") : unset;

    /// <summary>CBaseSectPoint.SetX</summary>
    public static void krn(CBaseSectPoint* @this, double x) => NativeRecord.Set(@this, "X", x);

    /// <summary>CBaseSectPoint.GetY: the y the point was given, else the value passed.</summary>
    public static double krm(CBaseSectPoint* @this, double unset) => NativeRecord.Has(@this, "Y") ? NativeRecord.Get<double>(@this, "Y") : unset;

    /// <summary>CBaseSectPoint.SetY</summary>
    public static void krl(CBaseSectPoint* @this, double y) => NativeRecord.Set(@this, "Y", y);

    /// <summary>CBaseSectPoint.GetBulge: the bulge of the arc from this point to the next (0 for a straight segment).</summary>
    public static double krs(CBaseSectPoint* @this) => NativeRecord.Get<double>(@this, "Bulge");

    /// <summary>CBaseSectPoint.SetBulge</summary>
    public static void krr(CBaseSectPoint* @this, double bulge) => NativeRecord.Set(@this, "Bulge", bulge);
}
