using AnalyticsReporter.Interfaces;
using AnalyticsReporter.ServiceProviders.Gainsight.Universal;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace AnalyticsReporter.ServiceProviders.Gainsight.Universal
{
    /// <summary>
    /// Allows to apply reporting to Gainsight PX
    /// </summary>
    public class GainsightAnalyticsService : IAnalyticsService
    {
        private GainsightAccountConfig m_AccountConfig;
        private AppRegistration m_AppInfo;
        private IAnalyticsReporter m_AnalyticsReporter;

        /// <summary>
        /// Constructor for Gainsight Analytics Service.
        /// </summary>
        /// <param name="setup"> Gainsight account configuration</param>
        /// <param name="appRegParams"> Application detail</param>
        public GainsightAnalyticsService(IServiceSetup setup, IAppRegistration appRegParams)
        {
            m_AccountConfig = setup as GainsightAccountConfig;
            m_AppInfo = appRegParams as AppRegistration;
            m_AnalyticsReporter = new GainsightAnalyticsReporter(setup);
        }

        /// <summary>
        /// Constructor for Gainsight Analytics Service.
        /// </summary>
        /// <param name="analyticsReporter"> Gainsight analytics reporter</param>
        public GainsightAnalyticsService(IAnalyticsReporter analyticsReporter)
        {
            m_AnalyticsReporter = analyticsReporter;
        }

        /// <summary>
        /// Flush the data to the server.
        /// </summary>
        public void FinalReports()
        {
            m_AnalyticsReporter.Flush();
        }

        /// <summary>
        /// For Gainsight PX each usage report event is dispatched immediately.
        /// </summary>
        /// <param name="eventParams"></param>
        public void UsageReportEvent(IEventParams eventParams)
        {
            EventParams evet = eventParams as EventParams;
            CustomEvent customEvent = CustomEventBuilder.CreateCustomEvent(m_AccountConfig, m_AppInfo, evet);
            m_AnalyticsReporter.SendCustomEvent(customEvent);
        }

        /// <summary>
        /// For parameters to combine with a Event
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="parameters"></param>
        public void CustomReportEvent(string eventName, IDictionary<string, string> parameters)
        {
            CustomEvent customEvent = CustomEventBuilder.CreateCustomEvent(eventName, m_AccountConfig, m_AppInfo, parameters);
            m_AnalyticsReporter.SendCustomEvent(customEvent);
        }

        /// <summary>
        /// For Gainsight PX userIdentifier is a single MD5 hashed value to protect PDI related to this user.
        /// </summary>
        /// <param name="email"></param>
        public void IdentifyUserHashed(string email)
        {
            m_AnalyticsReporter.IdentifyUserHashed(email);
        }

        /// <summary>
        /// This is useful when there are multiple users in an application and display usages per user is needed.
        /// </summary>
        /// <param name="email"></param>
        public void IdentifyUser(string email)
        {
            m_AnalyticsReporter.IdentifyUser(email, m_AppInfo, m_AccountConfig);
        }
    }
}
