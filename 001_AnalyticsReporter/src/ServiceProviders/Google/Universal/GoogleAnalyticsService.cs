/*
 * Gathers GA4 event objects in one static collection and posts them as a single JSON batch to the
 * GA4 collect endpoint, either when the collection reaches its threshold or when FinalReports is
 * called. Each batch carries the account's ClientId, which IdentifyUser can replace with a hash,
 * and the URL carries a secret chosen by environment together with the measurement id.
 */
using AnalyticsReporter.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace AnalyticsReporter.ServiceProviders.Google.Universal
{
    /// <summary>
    /// Allows to apply reporting to Google Analytics.
    /// </summary>
    public class GoogleAnalyticsService : IAnalyticsService
    {
        GoogleAccountConfig m_AccountConfig;
        AppRegistration m_AppInfo;
        GoogleAnalyticsReporter m_AnalyticsReporter;

        /// <summary>
        /// Collects events & page hits before sending them to Google Analytics.
        /// </summary>
        static CollectedUserReports<object> m_CollectedEventsGA4;

        /// <summary>
        /// Both arguments are cast with as, so a setup of another type leaves the config null and
        /// later reads of its members throw.
        /// </summary>
        public GoogleAnalyticsService(IServiceSetup setup, IAppRegistration appRegParams)
        {
            m_AccountConfig = setup as GoogleAccountConfig;
            m_AppInfo = appRegParams as AppRegistration;
            m_AnalyticsReporter = new GoogleAnalyticsReporter(m_AppInfo);
            // The collection is static, so each new instance replaces the one every instance
            // shares.
            m_CollectedEventsGA4 = new CollectedUserReports<object>(setup.CollectThreshold);
            m_CollectedEventsGA4.CollectedReportTreshold += OnTresholdReached;
        }

        #region "GA4"
        public void UsageReportEventForGA4(IEventParams eventParams)
        {
            EventParams evet = eventParams as EventParams;
            var eventData = EventBuilderGA4.CreateEventBody(m_AccountConfig, m_AppInfo, evet);
            // Adding can reach the threshold, which sends and clears the batch synchronously
            // inside this call.
            m_CollectedEventsGA4.Add(eventData);
        }

        #endregion
        #region "UA"
        public void UsageReportEvent(IEventParams eventParams)
        {
            // UA requests are routed to the GA4 path, so both produce the same GA4 event.
            UsageReportEventForGA4(eventParams);
        }

        /// <summary>
        /// Custom events are not supported by this service.
        /// </summary>
        public void CustomReportEvent(string eventName, IDictionary<string, string> parameters)
        {
        }

        public void FinalReports()
        {
            // Sends whatever is still collected. The success flag is discarded.
            SendUsageReportAsyncGA4();
        }
        #endregion
        /// <summary>
        /// Automatically sends all reports when specified threshold is reached.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTresholdReached(object sender, EventArgs e)
        {
            SendUsageReportAsyncGA4();
        }

        /// <summary>
        /// Create event pattern for Google Analytics 4.
        /// </summary>
        /// <returns></returns>
        private Boolean SendUsageReportAsyncGA4()
        {
            // The items are copied first because the collection is cleared before the post.
            List<Object> eventData=new List<Object>();

            foreach (object eventItem in m_CollectedEventsGA4)
            {
                eventData.Add(eventItem);
            }

            // Clearing happens before sending, so a batch whose post fails is not kept. Clear also
            // raises the collection's change notification.
            m_CollectedEventsGA4.Clear();

            var body = new Dictionary<string, object>
            {
                { "client_id", m_AccountConfig.ClientId },
                { "non_personalized_ads", false },
                { "events", eventData.ToArray() }
            };

            try
            {
                // An empty batch counts as success, and no request is made.
                if (eventData.Count > 0)
                {
                    var response = postData(body);
                    return response;
                }
                else
                {
                    return true;
                }
            } 
            catch(Exception e)
            {
                String errorString = e.Message;
                // Any exception from posting becomes a false result.
                return false;
            }
        }
        /// <summary>
        /// Picks an encrypted secret by Environment and decrypts it. Only "Production" gets its own
        /// value, and Staging, Development and any other value share the rest. If decryption fails,
        /// the initial result is returned and postData then skips sending.
        /// </summary>
        public string GetKey()
        {
            byte[] key = Crypting.GetBytes("");
            string apiSecret;
            string key_API_Secret = string.Empty;

            // The comparisons are exact and case-sensitive, so "production" or null falls to the
            // final branch.
            if (m_AccountConfig.Environment == "Production")
            {
                apiSecret = "ENCRYPTED_API_SECRET_PRODUCTION";
            }
            else if (m_AccountConfig.Environment == "Staging")
            {
                apiSecret = "ENCRYPTED_API_SECRET_TEST";
            }
            else if (m_AccountConfig.Environment == "Development")
            {
                apiSecret = "ENCRYPTED_API_SECRET_TEST";
            }
            else            
            {
                apiSecret = "ENCRYPTED_API_SECRET_TEST";
            }
            
            try
            {
                key_API_Secret = Crypting.DecryptString(key, apiSecret);
            }
            catch (System.Exception)
            {
            }

            return key_API_Secret;
        }

        /// <summary>
        /// Appends the secret and the measurement id to the query string, serializes the body as
        /// indented JSON and posts it.
        /// </summary>
        public bool postData(Dictionary<string, object> dictData)
        {
            var httpClient = new WebClient();
            byte[] response;
            string mainUrl = "https://www.google-analytics.com/mp/collect?";
            var key = GetKey();
            // Without a key, false is returned and no request is made.
            if(string.IsNullOrEmpty(key))
            {
                return false;
            }
            var uri = new Uri(mainUrl + "api_secret="+ key + "&measurement_id=" + m_AccountConfig.MeasurementID); 

            try
            {
                httpClient.Headers["content-type"] = "application/json";
                response = Encoding.Default.GetBytes(JsonConvert.SerializeObject(dictData, Newtonsoft.Json.Formatting.Indented));
                // UploadDataAsync starts the request without waiting, so true means the request
                // was dispatched, not that the server accepted it.
                httpClient.UploadDataAsync(uri, "post", response);
                httpClient.Dispose();
                return true;
            }
            catch (WebException)
            {
            }
            catch (Exception)
            {
            }

            return false;
        }

        public void IdentifyUser(string userIdentifier)
        {
            // Lowercases the identifier and MD5-hashes it to 32 hex characters. Only batches built
            // after this call use the new id, and a null identifier throws.
            m_AccountConfig.ClientId = Algorithms.MD5Hash(userIdentifier);
        }
    }
}
