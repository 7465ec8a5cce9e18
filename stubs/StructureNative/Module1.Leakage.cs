// Stand-in for the native tunnel structure library: leakage points and areas and the strike/dip
// measurements of geology registrations, as their wrappers in 058_structure call them. Values live
// in each object's NativeRecord.
using System;
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    private static bool s_defaultRelativeToNorth;

    /// <summary>to.SetLeakage</summary>
    public static void lce(CLeakagePoint* @this, double value) => NativeRecord.Set(@this, "Leakage", value);

    /// <summary>to.GetLeakage</summary>
    public static double lcd(CLeakagePoint* @this) => NativeRecord.Get<double>(@this, "Leakage");

    /// <summary>to.SetLeakageDescriptionIndex</summary>
    public static void lcc(CLeakagePoint* @this, int value) => NativeRecord.Set(@this, "LeakageDescriptionIndex", value);

    /// <summary>to.GetLeakageDescriptionIndex</summary>
    public static int lcb(CLeakagePoint* @this) => NativeRecord.Get<int>(@this, "LeakageDescriptionIndex");

    /// <summary>to.SetDripFrequency</summary>
    public static void lca(CLeakagePoint* @this, int value) => NativeRecord.Set(@this, "DripFrequency", value);

    /// <summary>to.GetDripFrequency</summary>
    public static int lbz(CLeakagePoint* @this) => NativeRecord.Get<int>(@this, "DripFrequency");

    /// <summary>to.SetLeakage</summary>
    public static void lbs(CLeakageArea* @this, double value) => NativeRecord.Set(@this, "Leakage", value);

    /// <summary>to.GetLeakage</summary>
    public static double lbr(CLeakageArea* @this) => NativeRecord.Get<double>(@this, "Leakage");

    /// <summary>to.SetLeakageDescriptionIndex</summary>
    public static void lbq(CLeakageArea* @this, int value) => NativeRecord.Set(@this, "LeakageDescriptionIndex", value);

    /// <summary>to.GetLeakageDescriptionIndex</summary>
    public static int lbp(CLeakageArea* @this) => NativeRecord.Get<int>(@this, "LeakageDescriptionIndex");

    /// <summary>to.SetDripFrequency</summary>
    public static void lbo(CLeakageArea* @this, int value) => NativeRecord.Set(@this, "DripFrequency", value);

    /// <summary>to.GetDripFrequency</summary>
    public static int lbn(CLeakageArea* @this) => NativeRecord.Get<int>(@this, "DripFrequency");

    /// <summary>Deletes a CStrikeDip (StrikeDip.WDispose); frees it when bit 0 of the flags is set.</summary>
    public static void* iwm(CStrikeDip* @this, uint flags)
    {
        if ((flags & 1) != 0)
            NativeHeap.Delete(@this);
        return @this;
    }

    /// <summary>StrikeDip.SetRelativeToNorth</summary>
    public static void lqs(CStrikeDip* @this, bool value) => NativeRecord.Set(@this, "RelativeToNorth", value);

    /// <summary>StrikeDip.GetStrike</summary>
    public static int lqr(CStrikeDip* @this) => NativeRecord.Get<int>(@this, "Strike");

    /// <summary>StrikeDip.SetStrike</summary>
    public static void lqq(CStrikeDip* @this, int value) => NativeRecord.Set(@this, "Strike", value);

    /// <summary>StrikeDip.GetDip</summary>
    public static int lqp(CStrikeDip* @this) => NativeRecord.Get<int>(@this, "Dip");

    /// <summary>StrikeDip.SetDip</summary>
    public static void lqo(CStrikeDip* @this, int value) => NativeRecord.Set(@this, "Dip", value);

    /// <summary>LeakagePoint.SetGeoPoint: the point's position, copied from the given point.</summary>
    public static void lcf(CLeakagePoint* @this, CGeoPoint* point) => NativeRecord.CopyValues(point, NativeRecord.Part<CGeoPoint>(@this, "GeoPoint"));

    /// <summary>LeakageArea.SetGeoPoints: the area's outline points (copies) and how they are read.</summary>
    public static void SetLeakageAreaGeoPoints(CLeakageArea* area, CGeoPoint*[] points, short locationType)
    {
        System.Collections.Generic.List<IntPtr> copies = new System.Collections.Generic.List<IntPtr>();
        foreach (CGeoPoint* point in points)
            copies.Add((IntPtr)NativeRecord.Clone(point));
        NativeRecord.Set(area, "GeoPoints", copies);
        NativeRecord.Set(area, "GeoLocationType", locationType);
    }

    /// <summary>StrikeDip.SetDefaultRelativeToNorth: what a measurement is read against until set on it.</summary>
    public static void lqw(bool relativeToNorth) => s_defaultRelativeToNorth = relativeToNorth;

    /// <summary>StrikeDip.GetRelativeToNorth: its own setting, else the default.</summary>
    public static bool lqt(CStrikeDip* @this) => NativeRecord.Has(@this, "RelativeToNorth") ? NativeRecord.Get<bool>(@this, "RelativeToNorth") : s_defaultRelativeToNorth;

    /// <summary>StrikeDip.GetOwner: the geology registration the measurement belongs to (null if none).</summary>
    public static CGeologyRegistration* lqu(CStrikeDip* @this) => (CGeologyRegistration*)NativeRecord.Get<IntPtr>(@this, "Owner");

    /// <summary>StrikeDip.GetChainage: the chainage of its registration (0 without one).</summary>
    public static double lqn(CStrikeDip* @this)
    {
        CGeologyRegistration* owner = lqu(@this);
        return owner == null ? 0 : ((CBasePlanDrawingElement*)owner)->GetFromChainage();
    }
}
