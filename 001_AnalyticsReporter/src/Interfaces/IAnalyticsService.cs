using System.Collections.Generic;
namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Interface defining the available operations when sending usage reports.
    /// </summary>
    public interface IAnalyticsService
    {
        void UsageReportEvent(IEventParams eventParams);
        void CustomReportEvent(string eventName, IDictionary<string, string> parameters);
        void FinalReports();
        void IdentifyUser(string userIdentifier);
    }
}
