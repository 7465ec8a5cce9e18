namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// fieldCode1000 is 1012 and commonValue is 1013, both fixed relative to fieldCode. Inserting a
    /// member before fieldCode moves all three. The values after userFieldCode up to commonValue are
    /// user field codes, written "fieldCode" plus their offset from fieldCode.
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
        userFieldCode,
        fieldCode,
        fieldCode1000	= 1000 + fieldCode,
        commonValue		= 1001 + fieldCode,
        progessiveStream
    }
}
