using AnalyticsReporter.Interfaces;
using System;
using System.Collections.Generic;

namespace AnalyticsReporter
{
    /// <summary>
    /// Holds properties Google Analytics recognizes for Page hits.
    /// </summary>
    public class PageParams : IPageParams
    {
        public PageParams()
        {
            OptionalParameters = new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Get or set Location name of 'dl' param in Google Analytics page hit.
        /// </summary>
        public string DocumentLocation { get; set; }

        /// <summary>
        /// Get or set Path of 'dp' param in Google Analytics page hit.
        /// </summary>
        public string DocumentPath { get; set; }
        /// <summary>
        /// Get or set Host Name of 'dh' param in Google Analytics page hit.
        /// </summary>
        public string DocumentHostName { get; set; }
        /// <summary>
        /// Get or set Document Title of 'dt' param in Google Analytics page hit.
        /// </summary>
        public string DocumentTitle { get; set; }

        /// <summary>
        /// Action to be associated with the event. eg, click, submit and done as described in Google Analytics protocol
        /// 'https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#ea'
        /// </summary>
        public string EventAction { get; set; }

        /// <summary>
        /// Used to group events similar to user interface elements. 
        /// Included as 'ec' param described in Google Analytics protocol 'https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#ec'
        /// </summary>
        public string EventCategory { get; set; }

        /// <summary>
        /// To identify a specific file, link or to provide additional information on the event, mapped to 'el' in Google Analytics protocol.
        /// Check https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#el for more.
        /// </summary>
        public string EventLabel { get; set; }

        /// <summary>
        /// Some event data may not be associated with the standard Google Analytics event parameters, 
        /// in which case it is possible to pass it as custom event parameters and have them included in the outgoing hit.
        /// </summary>
        public List<KeyValuePair<string, string>> OptionalParameters { get; set; }
    }
}
