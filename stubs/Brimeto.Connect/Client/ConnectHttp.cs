// Stand-in for the Brimeto Connect client library: the HTTP calls to the Connect server, JSON in and out,
// each signed with the user's access token.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Brimeto.Connect.Client
{
    internal class ConnectHttp
    {
        private static readonly HttpClient s_Http = new HttpClient();
        private readonly Uri m_ServiceUri;
        private readonly Func<string> m_Token;

        public ConnectHttp(Uri serviceUri, Func<string> token)
        {
            // Relative paths are resolved under the service address only when it ends with a slash.
            m_ServiceUri = serviceUri.AbsoluteUri.EndsWith("/") ? serviceUri : new Uri(serviceUri.AbsoluteUri + "/");
            m_Token = token;
        }

        public async Task<T> GetAsync<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(await SendAsync(HttpMethod.Get, path, null).ConfigureAwait(false)));
        }

        public async Task<T> PostAsync<T>(string path, HttpContent content)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(await SendAsync(HttpMethod.Post, path, content).ConfigureAwait(false)));
        }

        public Task<T> PostJsonAsync<T>(string path, object value)
        {
            return PostAsync<T>(path, new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json"));
        }

        public Task DeleteAsync(string path)
        {
            return SendAsync(HttpMethod.Delete, path, null);
        }

        public async Task<Stream> GetStreamAsync(string path)
        {
            return new MemoryStream(await SendAsync(HttpMethod.Get, path, null).ConfigureAwait(false));
        }

        private async Task<byte[]> SendAsync(HttpMethod method, string path, HttpContent content)
        {
            using (var request = new HttpRequestMessage(method, new Uri(m_ServiceUri, path)) { Content = content })
            {
                string token = m_Token();
                if (!string.IsNullOrEmpty(token))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                }
                using (var response = await s_Http.SendAsync(request).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new HttpRequestException(string.Format("{0} {1}: {2} {3}", method, path, (int)response.StatusCode, Encoding.UTF8.GetString(body)));
                    }
                    return body;
                }
            }
        }
    }
}
