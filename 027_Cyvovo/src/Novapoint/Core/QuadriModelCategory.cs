namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// What a model is for and where it comes from; kept by name in the model's info file.
    /// </summary>
    public enum QuadriModelCategory
    {
        Local,
        Server,
        Reference,
        Personal,
        Temporary,
        TemporaryDownload,
        Import,
        Sampled,
        LocalModel,
        Generic,
        Workset,
        Tasks,
        TCModel,
        QlzModel,
        Project,
        Other,
        Main,
        Legacy,
        File,
        Connector,
    }
}
