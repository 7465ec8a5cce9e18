using System;
using System.Threading.Tasks;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.AccessReporter
{
    /// <summary>
    /// Manages the reporting in NovaPoint to Smart Flow
    /// </summary>
    public sealed class AccessReportManager
    {
        private IAccessResult m_CurrentAccessResult;
        /// <summary>
        /// Created once in the static constructor, which subscribes to AccessChanged for the life
        /// of the process.
        /// </summary>
        private static readonly AccessReportManager m_Instance;

        static AccessReportManager()
        {
            m_Instance = new AccessReportManager();
        }

        private AccessReportManager()
        {
            ApplicationBase.AccessManager.AccessChanged += AccessManager_AccessChanged;
        }

        /// <summary>
        /// Create a singleton of access report manager
        /// </summary>
        /// <returns></returns>
        public static AccessReportManager Create()
        {
            return m_Instance;
        }

        /// <summary>
        /// Gets the report service.
        /// </summary>
        /// <returns></returns>
        public AccessReportService GetReportService()
        {
            // Until the first AccessChanged event the result is null, and the report then sends no
            // access status.
            return AccessReportFactory.CreateAccessReportService(m_CurrentAccessResult);
        }

        private void AccessManager_AccessChanged(object sender, AccessEventArgs e)
        {
            m_CurrentAccessResult = e.AccessResult;
        }

        /// <summary>
        /// Activates the delayed report to the Smartflow servers.
        /// </summary>
        public Task ActivateDelayedReport()
        {
            var rnd = new Random();
            // Random.Next excludes its upper bound, so the delay is 60000 to 299999 ms. The report
            // then runs on a thread pool thread.
            var timeout = rnd.Next(60000, 300000); //between 1 and 5 minutes
            return Task.Delay(timeout).ContinueWith(t => GetReportService().StartReport());
        }
    }
}
