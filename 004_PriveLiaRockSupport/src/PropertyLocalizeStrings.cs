/*
 * Being const, these keys can be passed wherever a compile-time constant is needed, such as
 * attribute arguments, and each value equals its own constant's name, so the key used in code and
 * the key looked up in the resources read the same.
 */
namespace PriveLia.RockSupport
{
    /// <summary>
    /// The names of the rock support property grid's category and property texts in the rock support
    /// resources (PropertyCategory and PropertyDisplayName look them up).
    /// </summary>
    public static class PropertyLocalizeStrings
    {
        /// <summary>
        /// The three strCategory keys name groups of properties; the strDisplay keys from here on
        /// name single properties.
        /// </summary>
        public const string strCategoryAdditional = "strCategoryAdditional";
        /// <summary>
        /// Each value must match its resource entry exactly, spelling included; changing a value
        /// without changing the resource entry makes that lookup fail.
        /// </summary>
        public const string strCategoryProcescode = "strCategoryProcescode";
        public const string strCategorySurvey = "strCategorySurvey";
        /// <summary>
        /// The display keys are kept in alphabetical order, so a key that is missing or listed
        /// twice is easy to spot.
        /// </summary>
        public const string strDisplayAdditiveCompoundQuantity = "strDisplayAdditiveCompoundQuantity";
        public const string strDisplayAdditiveCompoundType = "strDisplayAdditiveCompoundType";
        public const string strDisplayBoltLength = "strDisplayBoltLength";
        public const string strDisplayBoltType = "strDisplayBoltType";
        public const string strDisplayConcreteGrade = "strDisplayConcreteGrade";
        public const string strDisplayCorrosionProtectionType = "strDisplayCorrosionProtectionType";
        public const string strDisplayDurabilityClass = "strDisplayDurabilityClass";
        public const string strDisplayEnergyAbsorptionClass = "strDisplayEnergyAbsorptionClass";
        public const string strDisplayExtraCosts = "strDisplayExtraCosts";
        public const string strDisplayFiberQuantity = "strDisplayFiberQuantity";
        public const string strDisplayFiberType = "strDisplayFiberType";
        public const string strDisplayHasFiber = "strDisplayHasFiber";
        public const string strDisplayLostAdhesitivity = "strDisplayLostAdhesitivity";
        public const string strDisplayNumberOfBoltsPerRib = "strDisplayNumberOfBoltsPerRib";
        /// <summary>
        /// Each rebar layer has a key of its own, so the two layers can be labelled differently.
        /// </summary>
        public const string strDisplayNumberOfRebarsLayer1 = "strDisplayNumberOfRebarsLayer1";
        public const string strDisplayNumberOfRebarsLayer2 = "strDisplayNumberOfRebarsLayer2";
        public const string strDisplayNumberOfSprayedRibs = "strDisplayNumberOfSprayedRibs";
        public const string strDisplayOrderedThickness = "strDisplayOrderedThickness";
        public const string strDisplayProcessCodeBolts = "strDisplayProcessCodeBolts";
        public const string strDisplayProcessCodeConcrete = "strDisplayProcessCodeConcrete";
        public const string strDisplayProcessCodeReinforcement = "strDisplayProcessCodeReinforcement";
        public const string strDisplayProcessCodeSprayedRibs = "strDisplayProcessCodeSprayedRibs";
        public const string strDisplayQuantity = "strDisplayQuantity";
        public const string strDisplayRibThickness = "strDisplayRibThickness";
        public const string strDisplayRibWidth = "strDisplayRibWidth";
        public const string strDisplayRoughnessFactor = "strDisplayRoughnessFactor";
        public const string strDisplaySprayedRibsReinforcement = "strDisplaySprayedRibsReinforcement";
    }
}
