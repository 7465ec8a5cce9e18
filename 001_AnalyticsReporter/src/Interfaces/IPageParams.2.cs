/*
 * Describes a page view by document location, path, host name and title, with an event action,
 * category and extra key-value pairs.
 */
using System.Collections.Generic;

namespace AnalyticsReporter.Interfaces
{
    public partial interface IPageParams
    {
        string DocumentLocation { get; set; }
        string DocumentPath { get; set; }
        string DocumentHostName { get; set; }
        string DocumentTitle { get; set; }

        string EventAction { get; set; }
        string EventCategory { get; set; }

        /// <summary>
        /// Because this is a list, order is kept and a key may repeat.
        /// </summary>
        List<KeyValuePair<string, string>> OptionalParameters { get; set; }
    }
}
