using System.Collections.Generic;

namespace AnalyticsReporter.ServiceProviders.Gainsight.Universal
{
    /// <summary>
    /// Builds Gainsight Custom Event.
    /// </summary>
    public static class CustomEventBuilder
    {
        /// <summary>
        /// Creates Custom Event from given Event Parameters.
        /// </summary>
        /// <param name="setUp">Gainsight account identifier</param>
        /// <param name="appInfo">Application information</param>
        /// <param name="eventParams">Event Parameters</param>
        /// <returns></returns>
        public static CustomEvent CreateCustomEvent(GainsightAccountConfig setUp, AppRegistration appInfo, EventParams eventParams)
        {
            CustomEvent customEvent = new CustomEvent();

            AddGainsightAccountConfig(customEvent.optionalParameters, setUp);
            AddAppRegistration(customEvent.optionalParameters, appInfo);
            AddEventParams(customEvent, eventParams);

            return customEvent;
        }

        /// <summary>
        /// Creates Custom Event from given Page Parameters.
        /// </summary>
        /// <param name="setUp">Gainsight account identifier</param>
        /// <param name="appInfo">Application information</param>
        /// <param name="pageParams">Page Parameters</param>
        /// <returns></returns>
        public static CustomEvent CreateCustomEvent(GainsightAccountConfig setUp, AppRegistration appInfo, PageParams pageParams)
        {
            CustomEvent customEvent = new CustomEvent()
            {
                eventName = "PAGE_VIEW"
            };

            AddGainsightAccountConfig(customEvent.optionalParameters, setUp);
            AddAppRegistration(customEvent.optionalParameters, appInfo);
            AddPageParams(customEvent.optionalParameters, pageParams);

            return customEvent;
        }

        /// <summary>
        /// Creates Custom Event from given event name.
        /// </summary>
        /// <param name="eventName">Event name</param>
        /// <param name="setUp">Gainsight account identifier</param>
        /// <param name="appInfo">Application information</param>
        /// <param name="parameters">Event parameters</param>
        /// <returns></returns>
        public static CustomEvent CreateCustomEvent(string eventName, GainsightAccountConfig setUp, AppRegistration appInfo, IDictionary<string, string> parameters)
        {
            CustomEvent customEvent = new CustomEvent();

            customEvent.eventName = eventName;
            AddGainsightAccountConfig(customEvent.optionalParameters, setUp);
            AddAppRegistration(customEvent.optionalParameters, appInfo);
            if (parameters != null)
            {
                foreach (var param in parameters)
                {
                    customEvent.optionalParameters.Add(param.Key, param.Value);
                }
            }

            return customEvent;
        }

        /// <summary>
        /// Create properties from optional properties based on the parameter passed.
        /// </summary>
        /// <param name="customEvent">Gainsight Custom Event</param>
        /// <param name="eventParams">EventParams</param>
        public static void AddEventParams(CustomEvent customEvent, EventParams eventParams)
        {
            if (eventParams != null)
            {
                if (!string.IsNullOrWhiteSpace(eventParams.EventAction))
                {
                    customEvent.eventName = eventParams.EventAction;
                }
                else
                {
                    customEvent.eventName = "UNKNOWN_EVENT";
                }

                customEvent.optionalParameters.Add("EventCategory", eventParams.EventCategory);
                customEvent.optionalParameters.Add("EventLabel", eventParams.EventLabel);
                customEvent.optionalParameters.Add("EventValue", eventParams.EventValue);

                if (eventParams.OptionalParameters != null)
                {
                    foreach (var param in eventParams.OptionalParameters)
                    {
                        customEvent.optionalParameters.Add(param.Key, param.Value);
                    }
                }
            }
            else
            {
                customEvent.eventName = "UNKNOWN_EVENT";
                customEvent.optionalParameters.Add("EventCategory", "");
                customEvent.optionalParameters.Add("EventLabel", "");
                customEvent.optionalParameters.Add("EventValue", "");
            }
        }

        /// <summary>
        /// Create properties from optional properties based on the parameter passed.
        /// </summary>
        /// <param name="optionalParameters">Optional properties to pass as event</param>
        /// <param name="pageParams">PageParams</param>
        public static void AddPageParams(Dictionary<string, object> optionalParameters, PageParams pageParams)
        {
            if (pageParams != null)
            {
                optionalParameters.Add("EventAction", pageParams.EventAction);
                optionalParameters.Add("EventCategory", pageParams.EventCategory);
                optionalParameters.Add("EventLabel", pageParams.EventLabel);
                optionalParameters.Add("DocumentLocation", pageParams.DocumentLocation);
                optionalParameters.Add("DocumentPath", pageParams.DocumentPath);
                optionalParameters.Add("DocumentHostName", pageParams.DocumentHostName);
                optionalParameters.Add("DocumentTitle", pageParams.DocumentTitle);

                if (pageParams.OptionalParameters != null)
                {
                    foreach (var param in pageParams.OptionalParameters)
                    {
                        optionalParameters.Add(param.Key, param.Value);
                    }
                }
            }
            else
            {
                optionalParameters.Add("EventAction", "");
                optionalParameters.Add("EventCategory", "");
                optionalParameters.Add("EventLabel", "");
                optionalParameters.Add("DocumentLocation", "");
                optionalParameters.Add("DocumentPath", "");
                optionalParameters.Add("DocumentHostName", "");
                optionalParameters.Add("DocumentTitle", "");
            }
        }

        /// <summary>
        /// Create properties from optional properties based on the parameter passed.
        /// </summary>
        /// <param name="optionalParameters">Optional properties to pass as event</param>
        /// <param name="gainsightAccountConfig">Gainsight account config</param>
        public static void AddGainsightAccountConfig(Dictionary<string, object> optionalParameters, GainsightAccountConfig gainsightAccountConfig)
        {
            if (gainsightAccountConfig != null)
            {
                optionalParameters.Add("ServiceIdentifier", gainsightAccountConfig.ServiceIdentifier);
            }
            else
            {
                optionalParameters.Add("ServiceIdentifier", "");
            }
        }

        /// <summary>
        /// Create properties from optional properties based on the parameter passed.
        /// </summary>
        /// <param name="optionalParameters">Optional properties to pass as event</param>
        /// <param name="appRegistration">AppRegistration</param>
        public static void AddAppRegistration(Dictionary<string, object> optionalParameters, AppRegistration appRegistration)
        {
            if (appRegistration != null)
            {
                optionalParameters.Add("AppName", appRegistration.AppName);
                optionalParameters.Add("AppVersion", appRegistration.AppVersion);
                optionalParameters.Add("AppIdentifier", appRegistration.AppIdentifier);
                optionalParameters.Add("AppInstallId", appRegistration.AppInstallId);
                optionalParameters.Add("AppLanguage", appRegistration.AppLanguage);
            }
            else
            {
                optionalParameters.Add("AppName", "");
                optionalParameters.Add("AppVersion", "");
                optionalParameters.Add("AppIdentifier", "");
                optionalParameters.Add("AppInstallId", "");
                optionalParameters.Add("AppLanguage", "");
            }
        }
    }
}
