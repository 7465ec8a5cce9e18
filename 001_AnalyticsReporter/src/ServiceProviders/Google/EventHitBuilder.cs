using AnalyticsReporter.ServiceProviders.Google.Universal;
using System.Collections.Generic;

namespace AnalyticsReporter.ServiceProviders.Google
{
    /// <summary>
    /// Creates event hit body from the given input and sends to Google Analytics.
    /// </summary>
    public static class EventHitBuilder
    {
        /// <summary>
        /// Creates event body with the given data that will be sent to Google Analytics.
        /// </summary>
        /// <param name="setUp">Google Analytics account setup used for this event</param>
        /// <param name="appInfo">Application's details.</param>
        /// <param name="eventParams">Event's parameters that will be used in this event.</param>
        /// <returns>An event body for the reporter.</returns>
        public static List<KeyValuePair<string, string>> CreateEventBody(GoogleAccountConfig setUp, AppRegistration appInfo, EventParams eventParams)
        {
            var eventData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("v", "1"),
                new KeyValuePair<string, string>("tid", setUp.ServiceIdentifier),
                new KeyValuePair<string, string>("cid", setUp.ClientId),
                new KeyValuePair<string, string>("t", "event"),
                new KeyValuePair<string, string>("an", appInfo.AppName),
                new KeyValuePair<string, string>("av", appInfo.AppVersion),
            };

            if (!string.IsNullOrEmpty(appInfo.AppIdentifier))
            {
                eventData.Add(new KeyValuePair<string, string>("aid", appInfo.AppIdentifier));
            }

            if (!string.IsNullOrEmpty(appInfo.AppInstallId))
            {
                eventData.Add(new KeyValuePair<string, string>("aiid", appInfo.AppInstallId));
            }

            if (!string.IsNullOrEmpty(appInfo.AppLanguage))
            {
                eventData.Add(new KeyValuePair<string, string>("ul", appInfo.AppLanguage));
            }

            if (!string.IsNullOrEmpty(eventParams.EventCategory))
            {
                eventData.Add(new KeyValuePair<string, string>("ec", eventParams.EventCategory));
            }

            if (!string.IsNullOrEmpty(eventParams.EventAction))
            {
                eventData.Add(new KeyValuePair<string, string>("ea", eventParams.EventAction));
            }

            if (!string.IsNullOrEmpty(eventParams.EventLabel))
            {
                eventData.Add(new KeyValuePair<string, string>("el", eventParams.EventLabel));
            }

            if (!string.IsNullOrEmpty(eventParams.EventValue))
            {
                eventData.Add(new KeyValuePair<string, string>("ev", eventParams.EventValue));
            }

            return eventData;
        }
        /// <summary>
        /// Create Page Hit Body.
        /// </summary>
        /// <param name="setUp">Google Analytics account setup used for this event</param>
        /// <param name="appInfo">Application's details.</param>
        /// <param name="pageParams">Optional Google Analytics Page parameters.</param>
        /// <returns>Google Analytics Page Hit body with the given data.</returns>
        public static List<KeyValuePair<string, string>> CreatePageBody(GoogleAccountConfig setUp, AppRegistration appInfo, PageParams pageParams)
        {
            var eventData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("v", "1"),
                new KeyValuePair<string, string>("tid", setUp.ServiceIdentifier),
                new KeyValuePair<string, string>("cid", setUp.ClientId),
                new KeyValuePair<string, string>("t", "pageview"),
            };

            // Document title
            if (!string.IsNullOrEmpty(pageParams.DocumentTitle))
            {
                eventData.Add(new KeyValuePair<string, string>("dt", pageParams.DocumentTitle));
            }
            // Document Path
            if (!string.IsNullOrEmpty(pageParams.DocumentPath))
            {
                eventData.Add(new KeyValuePair<string, string>("dp", "/" + pageParams.DocumentPath));
            }
            // Document Host Name
            if (!string.IsNullOrEmpty(pageParams.DocumentHostName))
            {
                eventData.Add(new KeyValuePair<string, string>("dh", pageParams.DocumentHostName));
            }
            // Document Location
            if (!string.IsNullOrEmpty(pageParams.DocumentLocation))
            {
                eventData.Add(new KeyValuePair<string, string>("dl", pageParams.DocumentLocation));
            }

            if (!string.IsNullOrEmpty(appInfo.AppName))
            {
                eventData.Add(new KeyValuePair<string, string>("an", appInfo.AppName));
            }

            if (!string.IsNullOrEmpty(appInfo.AppVersion))
            {
                eventData.Add(new KeyValuePair<string, string>("av", appInfo.AppVersion));
            }

            if (!string.IsNullOrEmpty(appInfo.AppLanguage))
            {
                eventData.Add(new KeyValuePair<string, string>("ul", appInfo.AppLanguage));
            }

            return eventData;
        }
    }
}
