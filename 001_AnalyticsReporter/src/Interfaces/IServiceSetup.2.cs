/*
 * Holds the service identifier, measurement ID and environment name as settable strings.
 */
namespace AnalyticsReporter.Interfaces
{
    public partial interface IServiceSetup
    {
        string ServiceIdentifier { get; set; }
        string MeasurementID { get; set; }
        string Environment { get; set; }
    }
}
