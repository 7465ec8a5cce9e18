namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The shape attributes the engine keeps for every feature (medium, quality, digitization scale, ...).
    /// </summary>
    public enum QuadriShapeAttributeType
    {
        Medium = 0,
        DigitizationScale,
        CAD_CalcMethod,
        HeightReferenceObject,
        MEDIUM,
        MediumReferenceObject,
        QUADRI_SHAPE_FEATURE_CATEGORY,
        QUADRI_SHAPE_FEATURE_CHANGE_TYPE,
        QUADRI_SHAPE_FEATURE_CONTENT_TYPE,
        QualityAccuracy,
        QualityAccuracyHeight,
        QualityMethod,
        QualityMethodHeight,
        QualityTolerance,
        QualityVisibility
    }
}
