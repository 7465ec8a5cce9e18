// Stand-in for the native tunnel structure library: the values of an area calculation result
// (areas of the free space, inner profile, perimeter and scanned profiles at a chainage, and the
// distances between the scanned profiles), as the AreaCalculationResult wrapper in 058_structure
// calls them (as structure.Module1, which also reaches every global Module1 function). Values live in
// the result's NativeRecord.
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public unsafe partial class Module1 : global::Module1
    {
        /// <summary>CAreaCalculationResult.GetFreeSpaceArea</summary>
        public static double jtp(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "FreeSpaceArea");

        /// <summary>CAreaCalculationResult.SetFreeSpaceArea</summary>
        public static void jto(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "FreeSpaceArea", value);

        /// <summary>CAreaCalculationResult.GetInnerProfileArea</summary>
        public static double jtn(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "InnerProfileArea");

        /// <summary>CAreaCalculationResult.SetInnerProfileArea</summary>
        public static void jtm(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "InnerProfileArea", value);

        /// <summary>CAreaCalculationResult.GetPerimeterArea</summary>
        public static double jtl(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "PerimeterArea");

        /// <summary>CAreaCalculationResult.SetPerimeterArea</summary>
        public static void jtk(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "PerimeterArea", value);

        /// <summary>CAreaCalculationResult.GetPrimaryScannedProfileArea</summary>
        public static double jtj(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "PrimaryScannedProfileArea");

        /// <summary>CAreaCalculationResult.SetPrimaryScannedProfileArea</summary>
        public static void jti(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "PrimaryScannedProfileArea", value);

        /// <summary>CAreaCalculationResult.GetSecondaryScannedProfileArea</summary>
        public static double jth(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "SecondaryScannedProfileArea");

        /// <summary>CAreaCalculationResult.SetSecondaryScannedProfileArea</summary>
        public static void jtg(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "SecondaryScannedProfileArea", value);

        /// <summary>CAreaCalculationResult.GetMaxDistance</summary>
        public static double jtf(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "MaxDistance");

        /// <summary>CAreaCalculationResult.SetMaxDistance</summary>
        public static void jte(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "MaxDistance", value);

        /// <summary>CAreaCalculationResult.GetMinDistance</summary>
        public static double jtd(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "MinDistance");

        /// <summary>CAreaCalculationResult.SetMinDistance</summary>
        public static void jtc(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "MinDistance", value);

        /// <summary>CAreaCalculationResult.GetAreaPrimaryOutsideSecondary</summary>
        public static double jtb(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "AreaPrimaryOutsideSecondary");

        /// <summary>CAreaCalculationResult.SetAreaPrimaryOutsideSecondary</summary>
        public static void jta(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "AreaPrimaryOutsideSecondary", value);

        /// <summary>CAreaCalculationResult.GetAreaSecondaryOutsidePrimary</summary>
        public static double jsz(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "AreaSecondaryOutsidePrimary");

        /// <summary>CAreaCalculationResult.SetAreaSecondaryOutsidePrimary</summary>
        public static void jsy(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "AreaSecondaryOutsidePrimary", value);

        /// <summary>CAreaCalculationResult.GetAverageDistance</summary>
        public static double jsx(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "AverageDistance");

        /// <summary>CAreaCalculationResult.SetAverageDistance</summary>
        public static void jsw(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "AverageDistance", value);

        /// <summary>CAreaCalculationResult.GetVarianceDistance</summary>
        public static double jsv(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "VarianceDistance");

        /// <summary>CAreaCalculationResult.SetVarianceDistance</summary>
        public static void jsu(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "VarianceDistance", value);

        /// <summary>CAreaCalculationResult.GetStdDevDistance</summary>
        public static double jst(CAreaCalculationResult* @this) => NativeRecord.Get<double>(@this, "StdDevDistance");

        /// <summary>CAreaCalculationResult.SetStdDevDistance</summary>
        public static void jss(CAreaCalculationResult* @this, double value) => NativeRecord.Set(@this, "StdDevDistance", value);

        /// <summary>CAreaCalculationResult.GetIsFragmentedScannedProfile1</summary>
        public static bool jsr(CAreaCalculationResult* @this) => NativeRecord.Get<bool>(@this, "IsFragmentedScannedProfile1");

        /// <summary>CAreaCalculationResult.SetIsFragmentedScannedProfile1</summary>
        public static void jsq(CAreaCalculationResult* @this, bool value) => NativeRecord.Set(@this, "IsFragmentedScannedProfile1", value);

        /// <summary>CAreaCalculationResult.GetIsFragmentedScannedProfile2</summary>
        public static bool jsp(CAreaCalculationResult* @this) => NativeRecord.Get<bool>(@this, "IsFragmentedScannedProfile2");

        /// <summary>CAreaCalculationResult.SetIsFragmentedScannedProfile2</summary>
        public static void jso(CAreaCalculationResult* @this, bool value) => NativeRecord.Set(@this, "IsFragmentedScannedProfile2", value);
    }
}
