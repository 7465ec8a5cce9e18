namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Interface for registering applications in order to send distinct usage reports in the future. 
    /// </summary>
    public interface IAppRegistration
    {
        string AppName { get; }
        string AppVersion { get; }
        string AppIdentifier { get; }
        string AppInstallId { get; }
        string AppLanguage { get; }
    }
}
