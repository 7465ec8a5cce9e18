// Stand-in for the native tunnel structure library: the rock support elements (shotcrete, sprayed
// ribs, steel straps, wire mesh, cast concrete lining, injection) and the global functions their
// wrappers in 058_structure call. Each value is kept in the element's NativeRecord.
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    /// <summary>BaseShotCrete.GetProcessCode</summary>
    public static char* ksy(CBaseShotCrete* @this) => NativeRecord.GetText(@this, "ProcessCode");

    /// <summary>BaseShotCrete.GetQuantity</summary>
    public static double ksw(CBaseShotCrete* @this) => NativeRecord.Get<double>(@this, "Quantity");

    /// <summary>BaseShotCrete.SetQuantity</summary>
    public static void ksv(CBaseShotCrete* @this, double value) => NativeRecord.Set(@this, "Quantity", value);

    /// <summary>BaseShotCrete.GetConstructionLocation</summary>
    public static int ksu(CBaseShotCrete* @this) => NativeRecord.Get<int>(@this, "ConstructionLocation");

    /// <summary>BaseShotCrete.SetConstructionLocation</summary>
    public static void kst(CBaseShotCrete* @this, CConstructionLocation.Enum value) => NativeRecord.Set(@this, "ConstructionLocation", value);

    /// <summary>BaseShotCrete.GetDurabilityClass</summary>
    public static int kss(CBaseShotCrete* @this) => NativeRecord.Get<int>(@this, "DurabilityClass");

    /// <summary>BaseShotCrete.SetDurabilityClass</summary>
    public static void ksr(CBaseShotCrete* @this, int value) => NativeRecord.Set(@this, "DurabilityClass", value);

    /// <summary>BaseShotCrete.GetEnergyAbsorptionClass</summary>
    public static int ksq(CBaseShotCrete* @this) => NativeRecord.Get<int>(@this, "EnergyAbsorptionClass");

    /// <summary>BaseShotCrete.SetEnergyAbsorptionClass</summary>
    public static void ksp(CBaseShotCrete* @this, int value) => NativeRecord.Set(@this, "EnergyAbsorptionClass", value);

    /// <summary>BaseShotCrete.HasFiberReinforcement</summary>
    public static bool kso(CBaseShotCrete* @this) => NativeRecord.Has(@this, "FiberReinforcement");

    /// <summary>BaseShotCrete.SetHasFiberReinforcement</summary>
    public static void ksn(CBaseShotCrete* @this, bool value) => NativeRecord.Set(@this, "HasFiberReinforcement", value);

    /// <summary>BaseShotCrete.GetRoughnessFactor</summary>
    public static double ksm(CBaseShotCrete* @this) => NativeRecord.Get<double>(@this, "RoughnessFactor");

    /// <summary>BaseShotCrete.SetRoughnessFactor</summary>
    public static void ksl(CBaseShotCrete* @this, double value) => NativeRecord.Set(@this, "RoughnessFactor", value);

    /// <summary>BaseShotCrete.GetLostAdhesitivity</summary>
    public static double ksk(CBaseShotCrete* @this) => NativeRecord.Get<double>(@this, "LostAdhesitivity");

    /// <summary>BaseShotCrete.SetLostAdhesitivity</summary>
    public static void ksj(CBaseShotCrete* @this, double value) => NativeRecord.Set(@this, "LostAdhesitivity", value);

    /// <summary>BaseShotCrete.GetConcreteGrade</summary>
    public static int ksi(CBaseShotCrete* @this) => NativeRecord.Get<int>(@this, "ConcreteGrade");

    /// <summary>BaseShotCrete.SetConcreteGrade</summary>
    public static void ksh(CBaseShotCrete* @this, int value) => NativeRecord.Set(@this, "ConcreteGrade", value);

    /// <summary>BaseShotCrete.GetAdditiveCompoundType</summary>
    public static int ksg(CBaseShotCrete* @this) => NativeRecord.Get<int>(@this, "AdditiveCompoundType");

    /// <summary>BaseShotCrete.SetAdditiveCompoundType</summary>
    public static void ksf(CBaseShotCrete* @this, int value) => NativeRecord.Set(@this, "AdditiveCompoundType", value);

    /// <summary>BaseShotCrete.GetAdditiveCompoundQuantity</summary>
    public static double kse(CBaseShotCrete* @this) => NativeRecord.Get<double>(@this, "AdditiveCompoundQuantity");

    /// <summary>BaseShotCrete.SetAdditiveCompoundQuantity</summary>
    public static void ksd(CBaseShotCrete* @this, double value) => NativeRecord.Set(@this, "AdditiveCompoundQuantity", value);

    /// <summary>BaseShotCrete.GetFiberType</summary>
    public static int ksc(CBaseShotCrete* @this) => NativeRecord.Get<int>(@this, "FiberType");

    /// <summary>BaseShotCrete.SetFiberType</summary>
    public static void ksb(CBaseShotCrete* @this, int value) => NativeRecord.Set(@this, "FiberType", value);

    /// <summary>BaseShotCrete.GetFiberQuantity</summary>
    public static double ksa(CBaseShotCrete* @this) => NativeRecord.Get<double>(@this, "FiberQuantity");

    /// <summary>BaseShotCrete.SetFiberQuantity</summary>
    public static void krz(CBaseShotCrete* @this, double value) => NativeRecord.Set(@this, "FiberQuantity", value);

    /// <summary>BaseShotCrete.GetOrderedThickness</summary>
    public static double kry(CBaseShotCrete* @this) => NativeRecord.Get<double>(@this, "OrderedThickness");

    /// <summary>BaseShotCrete.SetOrderedThickness</summary>
    public static void krx(CBaseShotCrete* @this, double value) => NativeRecord.Set(@this, "OrderedThickness", value);

    /// <summary>BaseSprayedRibs.GetNumberOfSprayedRibs</summary>
    public static int kuh(CBaseSprayedRibs* @this) => NativeRecord.Get<int>(@this, "NumberOfSprayedRibs");

    /// <summary>BaseSprayedRibs.SetNumberOfSprayedRibs</summary>
    public static void kug(CBaseSprayedRibs* @this, int value) => NativeRecord.Set(@this, "NumberOfSprayedRibs", value);

    /// <summary>BaseSprayedRibs.GetConstructionLocation</summary>
    public static int kuf(CBaseSprayedRibs* @this) => NativeRecord.Get<int>(@this, "ConstructionLocation");

    /// <summary>BaseSprayedRibs.SetConstructionLocation</summary>
    public static void kue(CBaseSprayedRibs* @this, CConstructionLocation.Enum value) => NativeRecord.Set(@this, "ConstructionLocation", value);

    /// <summary>BaseSprayedRibs.GetNumberOfRebarsLayer1</summary>
    public static int kud(CBaseSprayedRibs* @this) => NativeRecord.Get<int>(@this, "NumberOfRebarsLayer1");

    /// <summary>BaseSprayedRibs.SetNumberOfRebarsLayer1</summary>
    public static void kuc(CBaseSprayedRibs* @this, int value) => NativeRecord.Set(@this, "NumberOfRebarsLayer1", value);

    /// <summary>BaseSprayedRibs.GetNumberOfRebarsLayer2</summary>
    public static int kub(CBaseSprayedRibs* @this) => NativeRecord.Get<int>(@this, "NumberOfRebarsLayer2");

    /// <summary>BaseSprayedRibs.SetNumberOfRebarsLayer2</summary>
    public static void kua(CBaseSprayedRibs* @this, int value) => NativeRecord.Set(@this, "NumberOfRebarsLayer2", value);

    /// <summary>BaseSprayedRibs.GetRibWidth</summary>
    public static double ktz(CBaseSprayedRibs* @this) => NativeRecord.Get<double>(@this, "RibWidth");

    /// <summary>BaseSprayedRibs.SetRibWidth</summary>
    public static void kty(CBaseSprayedRibs* @this, double value) => NativeRecord.Set(@this, "RibWidth", value);

    /// <summary>BaseSprayedRibs.GetRibThickness</summary>
    public static double ktx(CBaseSprayedRibs* @this) => NativeRecord.Get<double>(@this, "RibThickness");

    /// <summary>BaseSprayedRibs.SetRibThickness</summary>
    public static void ktw(CBaseSprayedRibs* @this, double value) => NativeRecord.Set(@this, "RibThickness", value);

    /// <summary>BaseSprayedRibs.GetProcessCode</summary>
    public static char* ktv(CBaseSprayedRibs* @this) => NativeRecord.GetText(@this, "ProcessCode");

    /// <summary>BaseSprayedRibs.GetProcessCodeReinforcement</summary>
    public static char* ktt(CBaseSprayedRibs* @this) => NativeRecord.GetText(@this, "ProcessCodeReinforcement");

    /// <summary>BaseSprayedRibs.GetProcessCodeBolts</summary>
    public static char* ktr(CBaseSprayedRibs* @this) => NativeRecord.GetText(@this, "ProcessCodeBolts");

    /// <summary>BaseSprayedRibs.GetProcessCodeConcrete</summary>
    public static char* ktp(CBaseSprayedRibs* @this) => NativeRecord.GetText(@this, "ProcessCodeConcrete");

    /// <summary>BaseSprayedRibs.GetReinforcement</summary>
    public static double ktl(CBaseSprayedRibs* @this) => NativeRecord.Get<double>(@this, "Reinforcement");

    /// <summary>BaseSprayedRibs.SetReinforcement</summary>
    public static void ktk(CBaseSprayedRibs* @this, double value) => NativeRecord.Set(@this, "Reinforcement", value);

    /// <summary>BaseSprayedRibs.GetQuantity</summary>
    public static double ktn(CBaseSprayedRibs* @this) => NativeRecord.Get<double>(@this, "Quantity");

    /// <summary>BaseSprayedRibs.SetQuantity</summary>
    public static void ktm(CBaseSprayedRibs* @this, double value) => NativeRecord.Set(@this, "Quantity", value);

    /// <summary>BaseSprayedRibs.GetNumberOfBolts</summary>
    public static int ktj(CBaseSprayedRibs* @this) => NativeRecord.Get<int>(@this, "NumberOfBolts");

    /// <summary>BaseSprayedRibs.SetNumberOfBolts</summary>
    public static void kti(CBaseSprayedRibs* @this, int value) => NativeRecord.Set(@this, "NumberOfBolts", value);

    /// <summary>BaseSprayedRibs.HasNumberOfBolts</summary>
    public static bool kth(CBaseSprayedRibs* @this) => NativeRecord.Has(@this, "NumberOfBolts");

    /// <summary>BaseSprayedRibs.ClearNumberOfBolts</summary>
    public static void ktg(CBaseSprayedRibs* @this) => NativeRecord.Clear(@this, "NumberOfBolts");

    /// <summary>BaseSprayedRibs.GetExtraCosts</summary>
    public static int* ktb(CBaseSprayedRibs* @this) => NativeRecord.IntCell(@this, "ExtraCosts");

    /// <summary>BaseSteelStrap.GetTotalLength</summary>
    public static double kvh(CBaseSteelStrap* @this) => NativeRecord.Get<double>(@this, "TotalLength");

    /// <summary>BaseSteelStrap.SetTotalLength</summary>
    public static void kvg(CBaseSteelStrap* @this, double value) => NativeRecord.Set(@this, "TotalLength", value);

    /// <summary>BaseSteelStrap.GetConstructionLocation</summary>
    public static int kvf(CBaseSteelStrap* @this) => NativeRecord.Get<int>(@this, "ConstructionLocation");

    /// <summary>BaseSteelStrap.SetConstructionLocation</summary>
    public static void kve(CBaseSteelStrap* @this, CConstructionLocation.Enum value) => NativeRecord.Set(@this, "ConstructionLocation", value);

    /// <summary>BaseSteelStrap.GetSteelStrapType</summary>
    public static int kvd(CBaseSteelStrap* @this) => NativeRecord.Get<int>(@this, "SteelStrapType");

    /// <summary>BaseSteelStrap.SetSteelStrapType</summary>
    public static void kvc(CBaseSteelStrap* @this, int value) => NativeRecord.Set(@this, "SteelStrapType", value);

    /// <summary>BaseSteelStrap.GetCorrosionProtection</summary>
    public static int kuj(CBaseSteelStrap* @this) => NativeRecord.Get<int>(@this, "CorrosionProtection");

    /// <summary>BaseSteelStrap.SetCorrosionProtection</summary>
    public static void kui(CBaseSteelStrap* @this, int value) => NativeRecord.Set(@this, "CorrosionProtection", value);

    /// <summary>BaseSteelStrap.GetNumberOfSteelStraps</summary>
    public static int kuz(CBaseSteelStrap* @this) => NativeRecord.Get<int>(@this, "NumberOfSteelStraps");

    /// <summary>BaseSteelStrap.SetNumberOfSteelStraps</summary>
    public static void kuy(CBaseSteelStrap* @this, int value) => NativeRecord.Set(@this, "NumberOfSteelStraps", value);

    /// <summary>BaseSteelStrap.HasNumberOfSteelStraps</summary>
    public static bool kux(CBaseSteelStrap* @this) => NativeRecord.Has(@this, "NumberOfSteelStraps");

    /// <summary>BaseSteelStrap.ClearNumberOfSteelStraps</summary>
    public static void kuw(CBaseSteelStrap* @this) => NativeRecord.Clear(@this, "NumberOfSteelStraps");

    /// <summary>BaseSteelStrap.GetProcessCode</summary>
    public static char* kuv(CBaseSteelStrap* @this) => NativeRecord.GetText(@this, "ProcessCode");

    /// <summary>BaseSteelStrap.GetProcessCodeBolts</summary>
    public static char* kut(CBaseSteelStrap* @this) => NativeRecord.GetText(@this, "ProcessCodeBolts");

    /// <summary>BaseSteelStrap.GetProcessCodeConcrete</summary>
    public static char* kur(CBaseSteelStrap* @this) => NativeRecord.GetText(@this, "ProcessCodeConcrete");

    /// <summary>BaseSteelStrap.GetQuantity</summary>
    public static double kup(CBaseSteelStrap* @this) => NativeRecord.Get<double>(@this, "Quantity");

    /// <summary>BaseSteelStrap.SetQuantity</summary>
    public static void kuo(CBaseSteelStrap* @this, double value) => NativeRecord.Set(@this, "Quantity", value);

    /// <summary>BaseSteelStrap.GetNumberOfBolts</summary>
    public static int* kun(CBaseSteelStrap* @this) => NativeRecord.IntCell(@this, "NumberOfBolts");

    /// <summary>BaseWireMesh.GetArea</summary>
    public static double kwt(CBaseWireMesh* @this) => NativeRecord.Get<double>(@this, "Area");

    /// <summary>BaseWireMesh.SetArea</summary>
    public static void kws(CBaseWireMesh* @this, double value) => NativeRecord.Set(@this, "Area", value);

    /// <summary>BaseWireMesh.GetConstructionLocation</summary>
    public static int kwr(CBaseWireMesh* @this) => NativeRecord.Get<int>(@this, "ConstructionLocation");

    /// <summary>BaseWireMesh.SetConstructionLocation</summary>
    public static void kwq(CBaseWireMesh* @this, CConstructionLocation.Enum value) => NativeRecord.Set(@this, "ConstructionLocation", value);

    /// <summary>BaseWireMesh.GetRockSupportMaterialType</summary>
    public static int kwp(CBaseWireMesh* @this) => NativeRecord.Get<int>(@this, "RockSupportMaterialType");

    /// <summary>BaseWireMesh.SetRockSupportMaterialType</summary>
    public static void kwo(CBaseWireMesh* @this, int value) => NativeRecord.Set(@this, "RockSupportMaterialType", value);

    /// <summary>BaseWireMesh.GetCorrosionProtection</summary>
    public static int kwn(CBaseWireMesh* @this) => NativeRecord.Get<int>(@this, "CorrosionProtection");

    /// <summary>BaseWireMesh.SetCorrosionProtection</summary>
    public static void kwm(CBaseWireMesh* @this, int value) => NativeRecord.Set(@this, "CorrosionProtection", value);

    /// <summary>BaseWireMesh.GetWireDiameter</summary>
    public static double kwl(CBaseWireMesh* @this) => NativeRecord.Get<double>(@this, "WireDiameter");

    /// <summary>BaseWireMesh.SetWireDiameter</summary>
    public static void kwk(CBaseWireMesh* @this, double value) => NativeRecord.Set(@this, "WireDiameter", value);

    /// <summary>BaseWireMesh.HasWireDiameter</summary>
    public static bool kwj(CBaseWireMesh* @this) => NativeRecord.Has(@this, "WireDiameter");

    /// <summary>BaseWireMesh.ClearWireDiameter</summary>
    public static void kwi(CBaseWireMesh* @this) => NativeRecord.Clear(@this, "WireDiameter");

    /// <summary>BaseWireMesh.GetMeshWidth</summary>
    public static double kwh(CBaseWireMesh* @this) => NativeRecord.Get<double>(@this, "MeshWidth");

    /// <summary>BaseWireMesh.SetMeshWidth</summary>
    public static void kwg(CBaseWireMesh* @this, double value) => NativeRecord.Set(@this, "MeshWidth", value);

    /// <summary>BaseWireMesh.HasMeshWidth</summary>
    public static bool kwf(CBaseWireMesh* @this) => NativeRecord.Has(@this, "MeshWidth");

    /// <summary>BaseWireMesh.ClearMeshWidth</summary>
    public static void kwe(CBaseWireMesh* @this) => NativeRecord.Clear(@this, "MeshWidth");

    /// <summary>BaseWireMesh.GetProcessCode</summary>
    public static char* kwd(CBaseWireMesh* @this) => NativeRecord.GetText(@this, "ProcessCode");

    /// <summary>BaseCastedConcreteLining.HasEndDateTime</summary>
    public static bool kab(CBaseCastedConcreteLining* @this) => NativeRecord.Has(@this, "EndDateTime");

    /// <summary>BaseCastedConcreteLining.ClearEndDateTime</summary>
    public static void kaa(CBaseCastedConcreteLining* @this) => NativeRecord.Clear(@this, "EndDateTime");

    /// <summary>BaseCastedConcreteLining.GetProcessCode</summary>
    public static char* jzz(CBaseCastedConcreteLining* @this) => NativeRecord.GetText(@this, "ProcessCode");

    /// <summary>BaseCastedConcreteLining.GetThickness</summary>
    public static double jzx(CBaseCastedConcreteLining* @this) => NativeRecord.Get<double>(@this, "Thickness");

    /// <summary>BaseCastedConcreteLining.SetThickness</summary>
    public static void jzw(CBaseCastedConcreteLining* @this, double value) => NativeRecord.Set(@this, "Thickness", value);

    /// <summary>BaseCastedConcreteLining.GetConstructionLocation</summary>
    public static int jzv(CBaseCastedConcreteLining* @this) => NativeRecord.Get<int>(@this, "ConstructionLocation");

    /// <summary>BaseCastedConcreteLining.SetConstructionLocation</summary>
    public static void jzu(CBaseCastedConcreteLining* @this, CConstructionLocation.Enum value) => NativeRecord.Set(@this, "ConstructionLocation", value);

    /// <summary>BaseCastedConcreteLining.GetDurabilityClass</summary>
    public static int jzt(CBaseCastedConcreteLining* @this) => NativeRecord.Get<int>(@this, "DurabilityClass");

    /// <summary>BaseCastedConcreteLining.SetDurabilityClass</summary>
    public static void jzs(CBaseCastedConcreteLining* @this, int value) => NativeRecord.Set(@this, "DurabilityClass", value);

    /// <summary>BaseCastedConcreteLining.GetExposureClass</summary>
    public static int jzr(CBaseCastedConcreteLining* @this) => NativeRecord.Get<int>(@this, "ExposureClass");

    /// <summary>BaseCastedConcreteLining.SetExposureClass</summary>
    public static void jzq(CBaseCastedConcreteLining* @this, int value) => NativeRecord.Set(@this, "ExposureClass", value);

    /// <summary>BaseCastedConcreteLining.GetSupervisionClass</summary>
    public static int jzp(CBaseCastedConcreteLining* @this) => NativeRecord.Get<int>(@this, "SupervisionClass");

    /// <summary>BaseCastedConcreteLining.SetSupervisionClass</summary>
    public static void jzo(CBaseCastedConcreteLining* @this, int value) => NativeRecord.Set(@this, "SupervisionClass", value);

    /// <summary>BaseCastedConcreteLining.GetReinforcementSteelQuality</summary>
    public static int jzn(CBaseCastedConcreteLining* @this) => NativeRecord.Get<int>(@this, "ReinforcementSteelQuality");

    /// <summary>BaseCastedConcreteLining.SetReinforcementSteelQuality</summary>
    public static void jzm(CBaseCastedConcreteLining* @this, int value) => NativeRecord.Set(@this, "ReinforcementSteelQuality", value);

    /// <summary>BaseCastedConcreteLining.GetReinforcementDiameter</summary>
    public static double jzl(CBaseCastedConcreteLining* @this) => NativeRecord.Get<double>(@this, "ReinforcementDiameter");

    /// <summary>BaseCastedConcreteLining.SetReinforcementDiameter</summary>
    public static void jzk(CBaseCastedConcreteLining* @this, double value) => NativeRecord.Set(@this, "ReinforcementDiameter", value);

    /// <summary>BaseCastedConcreteLining.GetReinforcementCenterDistance</summary>
    public static double jzj(CBaseCastedConcreteLining* @this) => NativeRecord.Get<double>(@this, "ReinforcementCenterDistance");

    /// <summary>BaseCastedConcreteLining.SetReinforcementCenterDistance</summary>
    public static void jzi(CBaseCastedConcreteLining* @this, double value) => NativeRecord.Set(@this, "ReinforcementCenterDistance", value);

    /// <summary>BaseCastedConcreteLining.GetRockFaceRebarCover</summary>
    public static double jzh(CBaseCastedConcreteLining* @this) => NativeRecord.Get<double>(@this, "RockFaceRebarCover");

    /// <summary>BaseCastedConcreteLining.SetRockFaceRebarCover</summary>
    public static void jzg(CBaseCastedConcreteLining* @this, double value) => NativeRecord.Set(@this, "RockFaceRebarCover", value);

    /// <summary>BaseCastedConcreteLining.HasWaterproofMembrane</summary>
    public static bool jzf(CBaseCastedConcreteLining* @this) => NativeRecord.Has(@this, "WaterproofMembrane");

    /// <summary>BaseCastedConcreteLining.SetHasWaterproofMembrane</summary>
    public static void jze(CBaseCastedConcreteLining* @this, bool value) => NativeRecord.Set(@this, "HasWaterproofMembrane", value);

    /// <summary>BaseCastedConcreteLining.GetWaterproofMembraneThickness</summary>
    public static double jzd(CBaseCastedConcreteLining* @this) => NativeRecord.Get<double>(@this, "WaterproofMembraneThickness");

    /// <summary>BaseCastedConcreteLining.SetWaterproofMembraneThickness</summary>
    public static void jzc(CBaseCastedConcreteLining* @this, double value) => NativeRecord.Set(@this, "WaterproofMembraneThickness", value);

    /// <summary>BaseCastedConcreteLining.HasWaterproofMembraneThickness</summary>
    public static bool jzb(CBaseCastedConcreteLining* @this) => NativeRecord.Has(@this, "WaterproofMembraneThickness");

    /// <summary>BaseCastedConcreteLining.ClearWaterproofMembraneThickness</summary>
    public static void jza(CBaseCastedConcreteLining* @this) => NativeRecord.Clear(@this, "WaterproofMembraneThickness");

    /// <summary>BaseCastedConcreteLining.GetDrainageClothType</summary>
    public static int jyz(CBaseCastedConcreteLining* @this) => NativeRecord.Get<int>(@this, "DrainageClothType");

    /// <summary>BaseCastedConcreteLining.SetDrainageClothType</summary>
    public static void jyy(CBaseCastedConcreteLining* @this, int value) => NativeRecord.Set(@this, "DrainageClothType", value);

    /// <summary>BaseCastedConcreteLining.GetConcreteGrade</summary>
    public static int jyx(CBaseCastedConcreteLining* @this) => NativeRecord.Get<int>(@this, "ConcreteGrade");

    /// <summary>BaseCastedConcreteLining.SetConcreteGrade</summary>
    public static void jyw(CBaseCastedConcreteLining* @this, int value) => NativeRecord.Set(@this, "ConcreteGrade", value);

    /// <summary>BaseInjection.GetChainage</summary>
    public static double kng(CBaseInjection* @this) => NativeRecord.Get<double>(@this, "Chainage");

    /// <summary>BaseInjection.SetChainage</summary>
    public static void knf(CBaseInjection* @this, double value) => NativeRecord.Set(@this, "Chainage", value);

    /// <summary>BaseInjection.GetDrillingDirection</summary>
    public static int kne(CBaseInjection* @this) => NativeRecord.Get<int>(@this, "DrillingDirection");

    /// <summary>BaseInjection.SetDrillingDirection</summary>
    public static void knd(CBaseInjection* @this, int value) => NativeRecord.Set(@this, "DrillingDirection", value);

    /// <summary>BaseInjection.HasEndDateTime</summary>
    public static bool kna(CBaseInjection* @this) => NativeRecord.Has(@this, "EndDateTime");

    /// <summary>BaseInjection.ClearEndDateTime</summary>
    public static void kmz(CBaseInjection* @this) => NativeRecord.Clear(@this, "EndDateTime");

    /// <summary>BaseInjection.GetProcessCodeInjection</summary>
    public static char* kmy(CBaseInjection* @this) => NativeRecord.GetText(@this, "ProcessCodeInjection");

    /// <summary>BaseInjection.GetProcessCodeInjectionWork</summary>
    public static char* kmw(CBaseInjection* @this) => NativeRecord.GetText(@this, "ProcessCodeInjectionWork");

    /// <summary>BaseInjection.GetInjectionType</summary>
    public static int kmu(CBaseInjection* @this) => NativeRecord.Get<int>(@this, "InjectionType");

    /// <summary>BaseInjection.SetInjectionType</summary>
    public static void kmt(CBaseInjection* @this, int value) => NativeRecord.Set(@this, "InjectionType", value);

    /// <summary>BaseInjection.GetQuantityOfDryMass</summary>
    public static double kms(CBaseInjection* @this) => NativeRecord.Get<double>(@this, "QuantityOfDryMass");

    /// <summary>BaseInjection.SetQuantityOfDryMass</summary>
    public static void kmr(CBaseInjection* @this, double value) => NativeRecord.Set(@this, "QuantityOfDryMass", value);

    /// <summary>BaseInjection.HasQuantityOfDryMass</summary>
    public static bool kmq(CBaseInjection* @this) => NativeRecord.Has(@this, "QuantityOfDryMass");

    /// <summary>BaseInjection.ClearQuantityOfDryMass</summary>
    public static void kmp(CBaseInjection* @this) => NativeRecord.Clear(@this, "QuantityOfDryMass");

    /// <summary>BaseInjection.GetPlannedPressure</summary>
    public static double kmo(CBaseInjection* @this) => NativeRecord.Get<double>(@this, "PlannedPressure");

    /// <summary>BaseInjection.SetPlannedPressure</summary>
    public static void kmn(CBaseInjection* @this, double value) => NativeRecord.Set(@this, "PlannedPressure", value);

    /// <summary>BaseInjection.HasPlannedPressure</summary>
    public static bool kmm(CBaseInjection* @this) => NativeRecord.Has(@this, "PlannedPressure");

    /// <summary>BaseInjection.ClearPlannedPressure</summary>
    public static void kml(CBaseInjection* @this) => NativeRecord.Clear(@this, "PlannedPressure");

    /// <summary>BaseInjection.GetPlannedWaterCement</summary>
    public static double kmk(CBaseInjection* @this) => NativeRecord.Get<double>(@this, "PlannedWaterCement");

    /// <summary>BaseInjection.SetPlannedWaterCement</summary>
    public static void kmj(CBaseInjection* @this, double value) => NativeRecord.Set(@this, "PlannedWaterCement", value);

    /// <summary>BaseInjection.HasPlannedWaterCement</summary>
    public static bool kmi(CBaseInjection* @this) => NativeRecord.Has(@this, "PlannedWaterCement");

    /// <summary>BaseInjection.ClearPlannedWaterCement</summary>
    public static void kmh(CBaseInjection* @this) => NativeRecord.Clear(@this, "PlannedWaterCement");

    /// <summary>BaseInjection.GetNumberOfDrillHoles</summary>
    public static int kmg(CBaseInjection* @this) => NativeRecord.Get<int>(@this, "NumberOfDrillHoles");

    /// <summary>BaseInjection.SetNumberOfDrillHoles</summary>
    public static void kmf(CBaseInjection* @this, int value) => NativeRecord.Set(@this, "NumberOfDrillHoles", value);

    /// <summary>BaseInjection.HasNumberOfDrillHoles</summary>
    public static bool kme(CBaseInjection* @this) => NativeRecord.Has(@this, "NumberOfDrillHoles");

    /// <summary>BaseInjection.ClearNumberOfDrillHoles</summary>
    public static void kmd(CBaseInjection* @this) => NativeRecord.Clear(@this, "NumberOfDrillHoles");

    /// <summary>BaseInjection.GetDrillHoleDepth</summary>
    public static double kmc(CBaseInjection* @this) => NativeRecord.Get<double>(@this, "DrillHoleDepth");

    /// <summary>BaseInjection.SetDrillHoleDepth</summary>
    public static void kmb(CBaseInjection* @this, double value) => NativeRecord.Set(@this, "DrillHoleDepth", value);

    /// <summary>BaseInjection.HasDrillHoleDepth</summary>
    public static bool kma(CBaseInjection* @this) => NativeRecord.Has(@this, "DrillHoleDepth");

    /// <summary>BaseInjection.ClearDrillHoleDepth</summary>
    public static void klz(CBaseInjection* @this) => NativeRecord.Clear(@this, "DrillHoleDepth");

    /// <summary>BaseInjection.GetDrillHoleDiameter</summary>
    public static double kly(CBaseInjection* @this) => NativeRecord.Get<double>(@this, "DrillHoleDiameter");

    /// <summary>BaseInjection.SetDrillHoleDiameter</summary>
    public static void klx(CBaseInjection* @this, double value) => NativeRecord.Set(@this, "DrillHoleDiameter", value);

    /// <summary>BaseInjection.HasDrillHoleDiameter</summary>
    public static bool klw(CBaseInjection* @this) => NativeRecord.Has(@this, "DrillHoleDiameter");

    /// <summary>BaseInjection.ClearDrillHoleDiameter</summary>
    public static void klv(CBaseInjection* @this) => NativeRecord.Clear(@this, "DrillHoleDiameter");

    /// <summary>BaseInjection.GetDrillHoleAngle</summary>
    public static double klu(CBaseInjection* @this) => NativeRecord.Get<double>(@this, "DrillHoleAngle");

    /// <summary>BaseInjection.SetDrillHoleAngle</summary>
    public static void klt(CBaseInjection* @this, double value) => NativeRecord.Set(@this, "DrillHoleAngle", value);

    /// <summary>BaseInjection.HasDrillHoleAngle</summary>
    public static bool kls(CBaseInjection* @this) => NativeRecord.Has(@this, "DrillHoleAngle");

    /// <summary>BaseInjection.ClearDrillHoleAngle</summary>
    public static void klr(CBaseInjection* @this) => NativeRecord.Clear(@this, "DrillHoleAngle");



    /// <summary>BaseSprayedRibs.GetTechnicalSpecification: the ribs' own bolt specification.</summary>
    public static CBoltTechnicalSpecification* ktf(CBaseSprayedRibs* @this) => NativeRecord.Part<CBoltTechnicalSpecification>(@this, "TechnicalSpecification");

    /// <summary>BaseSprayedRibs.SetTechnicalSpecification: copies the given specification's values.</summary>
    public static void kte(CBaseSprayedRibs* @this, CBoltTechnicalSpecification* specification) => NativeRecord.CopyValues(specification, ktf(@this));

    /// <summary>BaseSteelStrap.GetTechnicalSpecification: the strap's own bolt specification.</summary>
    public static CBoltTechnicalSpecification* kvb(CBaseSteelStrap* @this) => NativeRecord.Part<CBoltTechnicalSpecification>(@this, "TechnicalSpecification");

    /// <summary>BaseSteelStrap.SetTechnicalSpecification: copies the given specification's values.</summary>
    public static void kva(CBaseSteelStrap* @this, CBoltTechnicalSpecification* specification) => NativeRecord.CopyValues(specification, kvb(@this));
}
