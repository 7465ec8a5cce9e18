/*
 * Declares the app's name, version and language as settable strings.
 */
namespace AnalyticsReporter.Interfaces
{
    public partial interface IAppRegistration
    {
        string AppName { get; set; }
        string AppVersion { get; set; }
        string AppLanguage { get; set; }
    }
}
