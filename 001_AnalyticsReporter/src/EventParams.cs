using AnalyticsReporter.Interfaces;
using System.Collections.Generic;

namespace AnalyticsReporter
{
    /// <summary>
    /// Holds properties Google Analytics recognizes for event hits.
    /// </summary>
    public class EventParams : IEventParams
    {
        public EventParams()
        {
            OptionalParameters = new List<KeyValuePair<string, string>>();
        }

        public EventParams(string eventAction)
        {
            EventAction = eventAction;
            OptionalParameters = new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Action Event. (ea). This parameter is required when event hit is sent to Google Analytics.
        /// </summary>
        public string EventAction { get; set; }

        /// <summary>
        /// Category Event. (ec). This parameter is required when event hit is sent to Google Analytics.
        /// </summary>
        public string EventCategory { get; set; }

        /// <summary>
        /// Label of the event.
        /// </summary>
        public string EventLabel { get; set; }

        /// <summary>
        /// Indicates value of the event.
        /// </summary>
        public string EventValue { get; set; }
        /// <summary>
        /// List of params that need to be reported in cd parameter of Google Analytics event hit.
        /// Check https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#cd_[1-200]
        /// </summary>
        public string CustomProperty { get; set; }

        /// <summary>
        /// Some event data may not be associated with the standard Google Analytics event parameters, 
        /// in which case it is possible to pass it as custom event parameters and have them included in the outgoing hit.
        /// </summary>
        public List<KeyValuePair<string, string>> OptionalParameters { get; set; }
    }
}
