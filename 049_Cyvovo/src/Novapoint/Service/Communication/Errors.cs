namespace Cyvovo.Novapoint.Service.Communication
{
    /// <summary>
    /// The codes the model commands answer with when they look at the loaded project.
    /// </summary>
    public enum Errors
    {
        NoErrors = 0,
        NoProjectLoaded = -1000,
        ProjectFileNotFound = -1100,
        ProjectHasNoFilePath = -1200
    }
}
