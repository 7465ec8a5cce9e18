using AnalyticsReporter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace AnalyticsReporter.ServiceProviders.Google.Universal
{ 
    /// <summary>
    /// Allows to apply reporting to Google Analytics technology by the defined technology in V1.
    /// </summary>
    public class GoogleAnalyticsReporter
    {
        private static readonly string endpoint = "http://www.google-analytics.com/collect";
        private static readonly string batchEndpoint = "http://www.google-analytics.com/batch";

        private HttpClient Client;

        public GoogleAnalyticsReporter(IAppRegistration appRegistration)
        {
            Client = new HttpClient();

            // Add a productHeaderValue into the HttpClient to be sent to GA.
            var productHeaderValue = new ProductInfoHeaderValue(new ProductHeaderValue(appRegistration.AppName, appRegistration.AppVersion));
            Client.DefaultRequestHeaders.UserAgent.Add(productHeaderValue);
        }

        /// <summary>
        /// Report event to Google Analytics with a given collection of event objects. 
        /// Each of these objects will be sent as are a single Http Request.
        /// Check https://developers.google.com/analytics/devguides/collection/protocol/v1/devguide#batch for more.
        /// </summary>
        /// <param name="reportCollection">A collection contains Google Analytics event objects.</param>
        /// <returns>HttpResponseMessage. 
        /// Check https://developers.google.com/analytics/devguides/collection/protocol/v1/devguide#response for more.</returns>
        public async Task<HttpResponseMessage> SendUsageReportAsEvent(List<List<KeyValuePair<string, string>>> reportCollection)
        {
            if (reportCollection.Count == 1)
            {
                var eventdata = reportCollection[0];
                return await Client.PostAsync(endpoint, new FormUrlEncodedContent(eventdata)).ConfigureAwait(false);
            }

            string listOfEvent = string.Empty;

            foreach (List<KeyValuePair<string, string>> eventItem in reportCollection)
            {
                string parameterList = string.Join("&", eventItem.Select(kvp => kvp.Key + "=" + kvp.Value));
                parameterList += "\r\n";
                listOfEvent += parameterList;
            }
            // make sure to use text/plain as ContentType in the requests body.
            StringContent eventData = new StringContent(listOfEvent, Encoding.UTF8, "text/plain");
            return await Client.PostAsync(batchEndpoint, eventData).ConfigureAwait(false);
        }
    }
}
