using AnalyticsReporter.Interfaces;
using System;

namespace AnalyticsReporter.ServiceProviders.Gainsight.Universal
{
    /// <summary>
    /// Account Configuration for Gainsight PX
    /// </summary>
    public class GainsightAccountConfig : IServiceSetup
    {
        /// <summary>
        /// Constructor for Gainsight account configurations.
        /// </summary>
        /// <param name="gainsightProductKey">Gainsight Product key. Which is required to get access of gainsight PX features.</param>
        public GainsightAccountConfig(string gainsightProductKey)
        {
            GainsightProductKey = gainsightProductKey;
        }

        /// <summary>
        /// Service Provider's account Identifier.
        /// </summary>
        public string ServiceIdentifier { get; set; }

        /// <summary>
        /// [Optional] Number of reports to collect before submitting them to Service Provider. Default value is 1.
        /// </summary>
        public int CollectThreshold { get; set; }

        /// <summary>
        /// GA4 measurement Id
        /// </summary>
        public string MeasurementID { get; set; }

        /// <summary>
        /// GA4 environment, used by individual plugin
        /// </summary>
        public string Environment { get; set; }

        /// <summary>
        /// Unique Application key acquired from Gainsight PX portal.
        /// </summary>
        public string GainsightProductKey { get; set; }
    }
}
