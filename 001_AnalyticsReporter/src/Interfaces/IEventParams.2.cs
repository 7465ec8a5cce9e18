/*
 * Describes an event by action, category, label and value strings, plus extra key-value pairs.
 */
using System.Collections.Generic;

namespace AnalyticsReporter.Interfaces
{
    public partial interface IEventParams
    {
        string EventAction { get; set; }
        string EventCategory { get; set; }
        string EventLabel { get; set; }
        string EventValue { get; set; }
        /// <summary>
        /// Because this is a list, order is kept and a key may repeat.
        /// </summary>
        List<KeyValuePair<string, string>> OptionalParameters { get; set; }
    }
}
