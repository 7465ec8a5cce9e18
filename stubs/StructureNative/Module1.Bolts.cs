// Stand-in for the native tunnel structure library: the rock support bolt groups (bolts at and
// behind the face, spiling bolts) and the global functions their wrapper in 058_structure calls.
// Each value is kept in the group's NativeRecord.
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    /// <summary>RockSupportBoltGroup.GetObjectId: the group's model object id.</summary>
    public static long kvz(CBasePlanDrawingElement* @this) => @this->GetDomObjPtr()->GetObjectId();

    /// <summary>RockSupportBoltGroup.GetBlastNumber</summary>
    public static int loa(CRockSupportBoltGroup* @this) => NativeRecord.Get<int>(@this, "BlastNumber");

    /// <summary>RockSupportBoltGroup.SetBlastNumber</summary>
    public static void lnz(CRockSupportBoltGroup* @this, int value) => NativeRecord.Set(@this, "BlastNumber", value);

    /// <summary>RockSupportBoltGroup.GetDrillingDirection</summary>
    public static int lny(CRockSupportBoltGroup* @this) => NativeRecord.Get<int>(@this, "DrillingDirection");

    /// <summary>RockSupportBoltGroup.SetDrillingDirection</summary>
    public static void lnx(CRockSupportBoltGroup* @this, int value) => NativeRecord.Set(@this, "DrillingDirection", value);

    /// <summary>RockSupportBoltGroup.GetProcessCode</summary>
    public static char* lnw(CRockSupportBoltGroup* @this) => NativeRecord.GetText(@this, "ProcessCode");

    /// <summary>RockSupportBoltGroup.GetNumberOfBolts</summary>
    public static int lnu(CRockSupportBoltGroup* @this) => NativeRecord.Get<int>(@this, "NumberOfBolts");

    /// <summary>RockSupportBoltGroup.SetNumberOfBolts</summary>
    public static void lnt(CRockSupportBoltGroup* @this, int value) => NativeRecord.Set(@this, "NumberOfBolts", value);

    /// <summary>RockSupportBoltGroup.GetDirectionCode</summary>
    public static int lns(CRockSupportBoltGroup* @this) => (int)NativeRecord.Get<CBoltDirection.Enum>(@this, "DirectionCode");

    /// <summary>RockSupportBoltGroup.SetDirectionCode</summary>
    public static void lnr(CRockSupportBoltGroup* @this, CBoltDirection.Enum value) => NativeRecord.Set(@this, "DirectionCode", value);

    /// <summary>RockSupportBoltGroup.GetConstructionLocation</summary>
    public static int lnq(CRockSupportBoltGroup* @this) => (int)NativeRecord.Get<CConstructionLocation.Enum>(@this, "ConstructionLocation");

    /// <summary>RockSupportBoltGroup.SetConstructionLocation</summary>
    public static void lnp(CRockSupportBoltGroup* @this, CConstructionLocation.Enum value) => NativeRecord.Set(@this, "ConstructionLocation", value);

    /// <summary>RockSupportBoltGroup.GetAngle</summary>
    public static double lno(CRockSupportBoltGroup* @this) => NativeRecord.Get<double>(@this, "Angle");

    /// <summary>RockSupportBoltGroup.SetAngle</summary>
    public static void lnn(CRockSupportBoltGroup* @this, double value) => NativeRecord.Set(@this, "Angle", value);

    /// <summary>RockSupportBoltGroup.GetCenterDistanceCircumference</summary>
    public static double lnm(CRockSupportBoltGroup* @this) => NativeRecord.Get<double>(@this, "CenterDistanceCircumference");

    /// <summary>RockSupportBoltGroup.SetCenterDistanceCircumference</summary>
    public static void lnl(CRockSupportBoltGroup* @this, double value) => NativeRecord.Set(@this, "CenterDistanceCircumference", value);

    /// <summary>RockSupportBoltGroup.GetTechnicalSpecification: the group's own bolt specification.</summary>
    public static CBoltTechnicalSpecification* lnk(CRockSupportBoltGroup* @this) => NativeRecord.Part<CBoltTechnicalSpecification>(@this, "TechnicalSpecification");

    /// <summary>RockSupportBoltGroup.SetTechnicalSpecification: copies the given specification's values.</summary>
    public static void lnj(CRockSupportBoltGroup* @this, CBoltTechnicalSpecification* specification) => NativeRecord.CopyValues(specification, lnk(@this));

    /// <summary>RockSupportBoltGroup.GetPresentationStyle</summary>
    public static int lng(CRockSupportBoltGroup* @this) => (int)NativeRecord.Get<CRockSupportBoltPresentationStyle.Enum>(@this, "PresentationStyle");

    /// <summary>RockSupportBoltGroup.SetPresentationStyle</summary>
    public static void lnf(CRockSupportBoltGroup* @this, CRockSupportBoltPresentationStyle.Enum value) => NativeRecord.Set(@this, "PresentationStyle", value);
}
