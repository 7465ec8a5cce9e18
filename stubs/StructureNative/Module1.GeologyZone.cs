// Stand-in for the native tunnel structure library: the values of a geology zone registration (its
// zone type, width and frequency), as the GeologyZone wrapper in 058_structure calls them. Values
// live in the registration's NativeRecord.
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    /// <summary>CGeologyZone.GetZoneType</summary>
    public static int lbf(CGeologyRegistration* @this) => NativeRecord.Get<int>(@this, "ZoneType");

    /// <summary>CGeologyZone.SetZoneType</summary>
    public static void lbe(CGeologyRegistration* @this, int value) => NativeRecord.Set(@this, "ZoneType", value);

    /// <summary>CGeologyZone.GetWidth</summary>
    public static int lbd(CGeologyRegistration* @this) => NativeRecord.Get<int>(@this, "Width");

    /// <summary>CGeologyZone.SetWidth</summary>
    public static void lbc(CGeologyRegistration* @this, int value) => NativeRecord.Set(@this, "Width", value);

    /// <summary>CGeologyZone.GetFrequency</summary>
    public static double lba(CGeologyRegistration* @this) => NativeRecord.Get<double>(@this, "Frequency");

    /// <summary>CGeologyZone.SetFrequency</summary>
    public static void lbb(CGeologyRegistration* @this, double value) => NativeRecord.Set(@this, "Frequency", value);
}
