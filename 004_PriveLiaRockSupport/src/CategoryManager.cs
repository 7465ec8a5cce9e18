/*
 * String constants whose values are the resource key names of four property categories and
 * thirty-two property display texts. Each value is equal to its constant's name.
 */
namespace PriveLia.RockSupport
{
    /// <summary>
    /// The names of the geology registration property grid's category and property texts in the rock
    /// support resources (PropertyCategory and PropertyDisplayName look them up).
    /// </summary>
    public static class CategoryManager
    {
        /// <summary>
        /// Category keys. Each value must match a key in the rock support resources exactly, since
        /// the key is looked up by this string.
        /// </summary>
        public const string strCategoryGeneric = "strCategoryGeneric";
        public const string strCategoryGeologyMaterial = "strCategoryGeologyMaterial";
        public const string strCategoryQParameter = "strCategoryQParameter";
        public const string strCategorySurvey = "strCategorySurvey";
        /// <summary>
        /// Display text keys, kept like the category keys in ordinal order (for example RQD before
        /// RelativeTo), which is where a new key goes.
        /// </summary>
        public const string strDisplayComment = "strDisplayComment";
        public const string strDisplayCompressionStrength = "strDisplayCompressionStrength";
        /// <summary>
        /// Renaming a constant without changing its value keeps the lookup working. Changing the
        /// value means renaming the resource key as well.
        /// </summary>
        public const string strDisplayDateTime = "strDisplayDateTime";
        public const string strDisplayDip = "strDisplayDip";
        public const string strDisplayEntityColor = "strDisplayEntityColor";
        public const string strDisplayFromChainage = "strDisplayFromChainage";
        public const string strDisplayGeologyType = "strDisplayGeologyType";
        public const string strDisplayGrainSize = "strDisplayGrainSize";
        public const string strDisplayJa = "strDisplayJa";
        public const string strDisplayJn = "strDisplayJn";
        public const string strDisplayJr = "strDisplayJr";
        public const string strDisplayJw = "strDisplayJw";
        public const string strDisplayLeftSectorBoundary = "strDisplayLeftSectorBoundary";
        public const string strDisplayMaterialType = "strDisplayMaterialType";
        public const string strDisplayQValue = "strDisplayQValue";
        public const string strDisplayRQD = "strDisplayRQD";
        public const string strDisplayRelativeTo = "strDisplayRelativeTo";
        public const string strDisplayRightSectorBoundary = "strDisplayRightSectorBoundary";
        public const string strDisplayRockBurstType = "strDisplayRockBurstType";
        public const string strDisplayRockTypeColor = "strDisplayRockTypeColor";
        public const string strDisplaySRF = "strDisplaySRF";
        public const string strDisplayStrike = "strDisplayStrike";
        public const string strDisplayStructure = "strDisplayStructure";
        public const string strDisplaySurveyor = "strDisplaySurveyor";
        public const string strDisplayText = "strDisplayText";
        public const string strDisplayTextPosition = "strDisplayTextPosition";
        public const string strDisplayTextRotation = "strDisplayTextRotation";
        public const string strDisplayTexture = "strDisplayTexture";
        public const string strDisplayToChainage = "strDisplayToChainage";
        public const string strDisplayVersion = "strDisplayVersion";
        public const string strDisplayWeaknessZone = "strDisplayWeaknessZone";
        /// <summary>
        /// Being const, these values are compiled into the code that uses them, so a changed value
        /// needs those callers rebuilt too.
        /// </summary>
        public const string strDisplayWeatheringDegree = "strDisplayWeatheringDegree";
    }
}
