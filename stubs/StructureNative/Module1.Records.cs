// Stand-in for the native tunnel structure library: the record objects of geology and rock
// support (geology points, materials, error codes, bolt specifications, Q parameters) and the
// global functions their wrappers in 058_structure call.
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    /// <summary>Deletes a CGeoPoint (GeoPoint.WDispose); frees it when bit 0 of the flags is set.</summary>
    public static void* hnd(CGeoPoint* @this, uint flags)
    {
        if ((flags & 1) != 0)
            NativeHeap.Delete(@this);
        return @this;
    }

    /// <summary>GeoPoint.GetChainage</summary>
    public static double lbk(CGeoPoint* @this) => NativeRecord.Get<double>(@this, "Chainage");

    /// <summary>GeoPoint.SetChainage</summary>
    public static void lbj(CGeoPoint* @this, double value) => NativeRecord.Set(@this, "Chainage", value);

    /// <summary>GeoPoint.GetAngle</summary>
    public static double lbi(CGeoPoint* @this) => NativeRecord.Get<double>(@this, "Angle");

    /// <summary>GeoPoint.SetAngle</summary>
    public static void lbh(CGeoPoint* @this, double value) => NativeRecord.Set(@this, "Angle", value);

    /// <summary>Deletes a CGeologyMaterial (GeologyMaterial.WDispose); frees it when bit 0 of the flags is set.</summary>
    public static void* hlx(CGeologyMaterial* @this, uint flags)
    {
        if ((flags & 1) != 0)
            NativeHeap.Delete(@this);
        return @this;
    }

    /// <summary>GeologyMaterial.GetType</summary>
    public static int lam(CGeologyMaterial* @this) => NativeRecord.Get<int>(@this, "Type");

    /// <summary>GeologyMaterial.SetType</summary>
    public static void lal(CGeologyMaterial* @this, int value) => NativeRecord.Set(@this, "Type", value);

    /// <summary>GeologyMaterial.HasType</summary>
    public static bool lak(CGeologyMaterial* @this) => NativeRecord.Has(@this, "Type");

    /// <summary>GeologyMaterial.ClearType</summary>
    public static void laj(CGeologyMaterial* @this) => NativeRecord.Clear(@this, "Type");

    /// <summary>GeologyMaterial.GetEntityColor</summary>
    public static uint lai(CGeologyMaterial* @this) => NativeRecord.Get<uint>(@this, "EntityColor");

    /// <summary>GeologyMaterial.SetEntityColor</summary>
    public static void lah(CGeologyMaterial* @this, uint value) => NativeRecord.Set(@this, "EntityColor", value);

    /// <summary>GeologyMaterial.GetColor</summary>
    public static char* lag(CGeologyMaterial* @this) => NativeRecord.GetText(@this, "Color");

    /// <summary>GeologyMaterial.HasColor</summary>
    public static bool lae(CGeologyMaterial* @this) => NativeRecord.Has(@this, "Color");

    /// <summary>GeologyMaterial.ClearColor</summary>
    public static void lad(CGeologyMaterial* @this) => NativeRecord.Clear(@this, "Color");

    /// <summary>GeologyMaterial.GetStructure</summary>
    public static int lac(CGeologyMaterial* @this) => NativeRecord.Get<int>(@this, "Structure");

    /// <summary>GeologyMaterial.SetStructure</summary>
    public static void lab(CGeologyMaterial* @this, int value) => NativeRecord.Set(@this, "Structure", value);

    /// <summary>GeologyMaterial.HasStructure</summary>
    public static bool laa(CGeologyMaterial* @this) => NativeRecord.Has(@this, "Structure");

    /// <summary>GeologyMaterial.ClearStructure</summary>
    public static void kzz(CGeologyMaterial* @this) => NativeRecord.Clear(@this, "Structure");

    /// <summary>GeologyMaterial.GetTexture</summary>
    public static int kzy(CGeologyMaterial* @this) => NativeRecord.Get<int>(@this, "Texture");

    /// <summary>GeologyMaterial.SetTexture</summary>
    public static void kzx(CGeologyMaterial* @this, int value) => NativeRecord.Set(@this, "Texture", value);

    /// <summary>GeologyMaterial.HasTexture</summary>
    public static bool kzw(CGeologyMaterial* @this) => NativeRecord.Has(@this, "Texture");

    /// <summary>GeologyMaterial.ClearTexture</summary>
    public static void kzv(CGeologyMaterial* @this) => NativeRecord.Clear(@this, "Texture");

    /// <summary>GeologyMaterial.GetGrainSize</summary>
    public static int kzu(CGeologyMaterial* @this) => NativeRecord.Get<int>(@this, "GrainSize");

    /// <summary>GeologyMaterial.SetGrainSize</summary>
    public static void kzt(CGeologyMaterial* @this, int value) => NativeRecord.Set(@this, "GrainSize", value);

    /// <summary>GeologyMaterial.HasGrainSize</summary>
    public static bool kzs(CGeologyMaterial* @this) => NativeRecord.Has(@this, "GrainSize");

    /// <summary>GeologyMaterial.ClearGrainSize</summary>
    public static void kzr(CGeologyMaterial* @this) => NativeRecord.Clear(@this, "GrainSize");

    /// <summary>GeologyMaterial.GetCompressionStrength</summary>
    public static int kzp(CGeologyMaterial* @this) => NativeRecord.Get<int>(@this, "CompressionStrength");

    /// <summary>GeologyMaterial.SetCompressionStrength</summary>
    public static void kzq(CGeologyMaterial* @this, int value) => NativeRecord.Set(@this, "CompressionStrength", value);

    /// <summary>GeologyMaterial.HasCompressionStrength</summary>
    public static bool kzo(CGeologyMaterial* @this) => NativeRecord.Has(@this, "CompressionStrength");

    /// <summary>GeologyMaterial.ClearCompressionStrength</summary>
    public static void kzn(CGeologyMaterial* @this) => NativeRecord.Clear(@this, "CompressionStrength");

    /// <summary>GeologyMaterial.GetWeatheringDegree</summary>
    public static int kzm(CGeologyMaterial* @this) => NativeRecord.Get<int>(@this, "WeatheringDegree");

    /// <summary>GeologyMaterial.SetWeatheringDegree</summary>
    public static void kzl(CGeologyMaterial* @this, int value) => NativeRecord.Set(@this, "WeatheringDegree", value);

    /// <summary>GeologyMaterial.HasWeatheringDegree</summary>
    public static bool kzk(CGeologyMaterial* @this) => NativeRecord.Has(@this, "WeatheringDegree");

    /// <summary>GeologyMaterial.ClearWeatheringDegree</summary>
    public static void kzj(CGeologyMaterial* @this) => NativeRecord.Clear(@this, "WeatheringDegree");

    /// <summary>GeologyMaterial.IsWeaknessZone</summary>
    public static bool kzi(CGeologyMaterial* @this) => NativeRecord.Get<bool>(@this, "WeaknessZone");

    /// <summary>GeologyMaterial.SetWeaknessZone</summary>
    public static void kzh(CGeologyMaterial* @this, bool value) => NativeRecord.Set(@this, "WeaknessZone", value);

    /// <summary>Deletes a CErrorCode (to.WDispose); frees it when bit 0 of the flags is set.</summary>
    public static void* hll(CErrorCode* @this, uint flags)
    {
        if ((flags & 1) != 0)
            NativeHeap.Delete(@this);
        return @this;
    }

    /// <summary>Deletes a CBoltTechnicalSpecification (releases.WDispose); frees it when bit 0 of the flags is set.</summary>
    public static void* hfg(CBoltTechnicalSpecification* @this, uint flags)
    {
        if ((flags & 1) != 0)
            NativeHeap.Delete(@this);
        return @this;
    }

    /// <summary>releases.GetBoltType</summary>
    public static int kxj(CBoltTechnicalSpecification* @this) => NativeRecord.Get<int>(@this, "BoltType");

    /// <summary>releases.SetBoltType</summary>
    public static void kxi(CBoltTechnicalSpecification* @this, int value) => NativeRecord.Set(@this, "BoltType", value);

    /// <summary>releases.GetDiameter</summary>
    public static double kxd(CBoltTechnicalSpecification* @this) => NativeRecord.Get<double>(@this, "Diameter");

    /// <summary>releases.SetDiameter</summary>
    public static void kxc(CBoltTechnicalSpecification* @this, double value) => NativeRecord.Set(@this, "Diameter", value);

    /// <summary>releases.GetLength</summary>
    public static double kxb(CBoltTechnicalSpecification* @this) => NativeRecord.Get<double>(@this, "Length");

    /// <summary>releases.SetLength</summary>
    public static void kxa(CBoltTechnicalSpecification* @this, double value) => NativeRecord.Set(@this, "Length", value);

    /// <summary>releases.GetCorrosionProtection</summary>
    public static int kwz(CBoltTechnicalSpecification* @this) => NativeRecord.Get<int>(@this, "CorrosionProtection");

    /// <summary>releases.SetCorrosionProtection</summary>
    public static void kwy(CBoltTechnicalSpecification* @this, int value) => NativeRecord.Set(@this, "CorrosionProtection", value);

    /// <summary>releases.GetPlate</summary>
    public static int kwx(CBoltTechnicalSpecification* @this) => NativeRecord.Get<int>(@this, "Plate");

    /// <summary>releases.SetPlate</summary>
    public static void kww(CBoltTechnicalSpecification* @this, int value) => NativeRecord.Set(@this, "Plate", value);


    /// <summary>Deletes a CQParameter (QParameter.WDispose); frees it when bit 0 of the flags is set.</summary>
    public static void* hrs(CQParameter* @this, uint flags)
    {
        if ((flags & 1) != 0)
            NativeHeap.Delete(@this);
        return @this;
    }

    /// <summary>QParameter.QIsTyped: Q was typed in (SetQ) rather than worked out from its six parameters.</summary>
    public static bool lfq(CQParameter* @this) => NativeRecord.Has(@this, "Q");

    /// <summary>
    /// QParameter.GetQ: the typed Q, else Q = (RQD/Jn)·(Jr/Ja)·(Jw/SRF); 0 while Jn, Ja or SRF is 0.
    /// </summary>
    public static double lfp(CQParameter* @this)
    {
        if (lfq(@this))
            return NativeRecord.Get<double>(@this, "Q");
        double jn = lfk(@this), ja = lfg(@this), srf = lfc(@this);
        if (jn == 0 || ja == 0 || srf == 0)
            return 0;
        return lfm(@this) / jn * (lfi(@this) / ja) * (lfe(@this) / srf);
    }

    /// <summary>QParameter.SetQ</summary>
    public static void lfo(CQParameter* @this, double value) => NativeRecord.Set(@this, "Q", value);

    /// <summary>QParameter.GetRQD</summary>
    public static double lfm(CQParameter* @this) => NativeRecord.Get<double>(@this, "RQD");

    /// <summary>QParameter.SetRQD: a parameter set makes Q worked out again.</summary>
    public static void lfl(CQParameter* @this, double value) => SetQParameter(@this, "RQD", value);

    /// <summary>QParameter.GetJn</summary>
    public static double lfk(CQParameter* @this) => NativeRecord.Get<double>(@this, "Jn");

    /// <summary>QParameter.SetJn</summary>
    public static void lfj(CQParameter* @this, double value) => SetQParameter(@this, "Jn", value);

    /// <summary>QParameter.GetJr</summary>
    public static double lfi(CQParameter* @this) => NativeRecord.Get<double>(@this, "Jr");

    /// <summary>QParameter.SetJr</summary>
    public static void lfh(CQParameter* @this, double value) => SetQParameter(@this, "Jr", value);

    /// <summary>QParameter.GetJa</summary>
    public static double lfg(CQParameter* @this) => NativeRecord.Get<double>(@this, "Ja");

    /// <summary>QParameter.SetJa</summary>
    public static void lff(CQParameter* @this, double value) => SetQParameter(@this, "Ja", value);

    /// <summary>QParameter.GetJw</summary>
    public static double lfe(CQParameter* @this) => NativeRecord.Get<double>(@this, "Jw");

    /// <summary>QParameter.SetJw</summary>
    public static void lfd(CQParameter* @this, double value) => SetQParameter(@this, "Jw", value);

    /// <summary>QParameter.GetSRF</summary>
    public static double lfc(CQParameter* @this) => NativeRecord.Get<double>(@this, "SRF");

    /// <summary>QParameter.SetSRF</summary>
    public static void lfb(CQParameter* @this, double value) => SetQParameter(@this, "SRF", value);

    private static void SetQParameter(CQParameter* @this, string name, double value)
    {
        NativeRecord.Set(@this, name, value);
        NativeRecord.Clear(@this, "Q");
    }
}
