namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Interface for registering applications in order to send distinct usage reports in the future. 
    /// </summary>
    public partial interface IAppRegistration
    {
        string AppIdentifier { get; }
        string AppInstallId { get; }
    }
}
