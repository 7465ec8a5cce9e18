using AnalyticsReporter.ServiceProviders.Gainsight;
using AnalyticsReporter.ServiceProviders.Gainsight.Universal;

namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Analytics Reporter API. All Analytics Reporter must implement this interface
    /// </summary>
    public interface IAnalyticsReporter
    {
        void IdentifyUserHashed(string userIdentifier);
        void IdentifyUser(string userIdentifier, AppRegistration appInfo = null, GainsightAccountConfig accountConfig = null);
        void SendCustomEvent(CustomEvent customEvent);
        void Flush();
    }
}
