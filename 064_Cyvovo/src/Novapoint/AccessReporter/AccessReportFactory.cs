using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.AccessReporter
{
    /// <summary>
    /// Factory for creating report services.
    /// </summary>
    /// <remarks>
    ///   <threadsafety static="true" instance="true"/> 
    /// </remarks>
    public static class AccessReportFactory
    {
        /// <summary>
        /// Creates the access report service.
        /// </summary>
        /// <param name="accessResult">The access result.</param>
        /// <returns></returns>
        public static AccessReportService CreateAccessReportService(IAccessResult accessResult)
        {
            // Every call builds a new service, and its constructor reads credentials and allocates
            // unmanaged key memory.
            return new AccessReportService(accessResult);
        }
    }
}
