using AnalyticsReporter.Interfaces;
using System;

namespace AnalyticsReporter.ServiceProviders.Google.Universal
{
    public class GoogleAccountConfig : IServiceSetup
    {
        /// <summary>
        /// Service Provider's account Tracking ID (UA-xxxx-y).
        /// </summary>
        public string ServiceIdentifier { get; set; }
        /// <summary>
        /// [Optional] Number of reports to collect before submitting them to Service Provider. Default value is 1.
        /// </summary>
        public int CollectThreshold { get; set; }
        /// <summary>
        /// Anonymous Client ID. 
        /// Default value is Guid.NewGuid().ToString();
        /// </summary>
        public string ClientId { get; internal set; }

        public string MeasurementID { get; set; }

        public string Environment { get; set; }

        public GoogleAccountConfig()
        {
            CollectThreshold = 1;
            ClientId = Guid.NewGuid().ToString();
        }
    }
}
