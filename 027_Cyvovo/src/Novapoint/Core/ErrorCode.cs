namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The ids a QuadriModelException carries (its ExceptionId), so that callers can tell the failures apart.
    /// </summary>
    public enum ErrorCode : uint
    {
        InvalidFeatureId = 12005u,
        InvalidFeatureTypeId = 12006u,
        InvalidQueryType = 12007u,
        ErrorWhenSavingProject = 12008u,
        InvalidModelMissingSvaeData = 12009u,
        ModelVersionIsTooNew = 12010u,
        ModelVersionIsTooOld = 12011u,
        TypeRegistryNotFound = 12012u,
        OpenModelNotCompatible = 12013u,
        OpenServerModelNotCompatible = 12014u,
        PurgeNeededButNotPossible = 12015u,
        UpgradeMissingTypeRegistry = 12016u,
        UpgradeNotPossible = 12017u,
        InvalidAttribute = 12018u,
        MissingAttachmentFiles = 12028u
    }
}
