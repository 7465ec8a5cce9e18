/*
 * Turns event parameters and application details into one GA4 event object: its name is the event
 * category with colons and periods removed, and its params dictionary holds the app fields plus,
 * in some cases, the custom property mapped to the event value.
 */
using AnalyticsReporter.ServiceProviders.Google.Universal;
using System.Collections.Generic;

namespace AnalyticsReporter.ServiceProviders.Google
{
    internal class EventBuilderGA4
    {
        public static object CreateEventBody(GoogleAccountConfig setUp, AppRegistration appInfo, EventParams eventParams)
        {
            var eventData = new Dictionary<string, object>
                    {
                        { "event_action", eventParams.EventAction },
                        { "app_version", appInfo.AppVersion },
                        { "app_versionNumber", appInfo.AppInstallId },
                        { "app_language", appInfo.AppLanguage },
                        { "app_name", appInfo.AppName },
                    };
            // This changes the caller's EventParams: "File:Open.v2" becomes "FileOpenv2". A null
            // category throws here.
            eventParams.EventCategory = eventParams.EventCategory.Replace(":", "");
            eventParams.EventCategory = eventParams.EventCategory.Replace(".", "");
            // These six property names are added even when EventValue is null or empty, while any
            // other name is added only with a non-empty value. A null CustomProperty throws, and a
            // name equal to an existing key such as app_name makes Add throw.
            if (eventParams.CustomProperty.Equals("SelectedImportFormat") ||
                eventParams.CustomProperty.Equals("ToolInUse") ||
                eventParams.CustomProperty.Equals("ConnectorInUse") ||
                eventParams.CustomProperty.Equals("InsertFormat") ||
                eventParams.CustomProperty.Equals("ImportServiceProvider") ||
                eventParams.CustomProperty.Equals("SelectedExportFormat")
            )
            {
                eventData.Add(eventParams.CustomProperty, eventParams.EventValue);
            }
            else
            if (!string.IsNullOrEmpty(eventParams.EventValue))
            {
                eventData.Add(eventParams.CustomProperty, eventParams.EventValue);
            }
            return new { name = eventParams.EventCategory, @params = eventData };
        }

    }
}
