using System.Collections.Generic;

namespace AnalyticsReporter.ServiceProviders.Gainsight
{
    /// <summary>
    /// Gainsight Custom Event.
    /// </summary>
    public class CustomEvent
    {
        public CustomEvent()
        {
            optionalParameters = new Dictionary<string, object>();
        }

        /// <summary>
        /// Represents name of an event.
        /// </summary>
        public string eventName { get; set; }

        /// <summary>
        /// Represents additional Custom parameters of the event.
        /// </summary>
        public Dictionary<string, object> optionalParameters { get; set; }
    }
}
