namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// fieldCode1000 is 1011 and commonValue is 1012, both fixed relative to fieldCode. Inserting a
    /// member before fieldCode moves all three.
    /// </summary>
    public enum SourceValueType
    {
        unknown,
        attribute,
        featureName,
        featureAlternativeName,
        featurePhase,
        featureGUID,
        featureStartDate,
        featureEndDate,
        featureTemporary,
        featureUnderConstruction,
        featureUnderConstructionPersistable,
        fieldCode,
        fieldCode1000	= 1000 + fieldCode,
        commonValue		= 1001 + fieldCode
    }
}
