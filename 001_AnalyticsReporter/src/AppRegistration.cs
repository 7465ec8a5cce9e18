using AnalyticsReporter.Interfaces;
using System;

namespace AnalyticsReporter
{
    /// <summary>
    /// Contains data about customer's application. 
    /// </summary>
    public class AppRegistration : IAppRegistration
    {
        /// <summary>
        /// Name of the application.
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// Version of the application.
        /// </summary>
        public string AppVersion { get; set; }
        /// <summary>
        /// ID of the application.
        /// </summary>
        public string AppIdentifier { get; set; }
        /// <summary>
        /// Installation id of the application.
        /// </summary>
        public string AppInstallId { get; set; }
        /// <summary>
        /// Application's GUI language.
        /// </summary>
        public string AppLanguage { get; set; }

        public AppRegistration() { }
    }
}
