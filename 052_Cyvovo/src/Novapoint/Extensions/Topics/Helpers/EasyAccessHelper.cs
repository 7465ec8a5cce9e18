using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Utilities = Cyvovo.Novapoint.Core.Server.UI.Utilities;
using CyvovoWebServices.VPS.Models.EasyAccess;

namespace Cyvovo.Novapoint.Extensions.Topics.Helpers
{
    /// <summary>
    /// Asks the web portal service (VPS, at the environment's <c>VPSServerUrl</c>) for the signed-in
    /// user's access token and for the online (Easy Access) project a model was published to.
    /// </summary>
    public class EasyAccessHelper
    {
        private static readonly HttpClient s_Client = new HttpClient();

        /// <summary>
        /// Trades the user's identity token for an access token of the web portal.
        /// </summary>
        public async Task<string> GetAccessToken(string idToken)
        {
            string answer = await Send(HttpMethod.Post, "EasyAccess/Token", idToken);
            return (string)JObject.Parse(answer)["access_token"];
        }

        /// <summary>
        /// Finds the online project published from the model's server model and project (its
        /// .Server.xml); null when the model is no server model or no project matches both.
        /// </summary>
        public async Task<EasyAccessProject> GetEasyAccessProject(QuadriModel model, string idToken)
        {
            string modelName = Utilities.GetQuadriModelNameFromQuadriModel(model);
            var serverProperties = modelName == null ? null : Utilities.ReadServerPropertiesFromFile(modelName + ".Server.xml");
            if (serverProperties == null || string.IsNullOrWhiteSpace(serverProperties.ModelGuid))
                return null;
            string projectId = serverProperties.ProjectId.ToString(CultureInfo.InvariantCulture);

            XElement projects = XElement.Parse(await Send(HttpMethod.Get, "EasyAccess/Projects", idToken));
            return projects.Descendants("Project")
                .Select(p => new EasyAccessProject
                {
                    Id = WebUtility.HtmlDecode((string)p.Attribute("ID")),
                    Name = WebUtility.HtmlDecode((string)p.Attribute("Name")),
                    QmsModelGuid = (string)p.Element("QMSModel")?.Attribute("Guid"),
                    QmsProjectId = (string)p.Element("QMSProject")?.Attribute("Id")
                })
                .FirstOrDefault(p => p.QmsModelGuid == serverProperties.ModelGuid && p.QmsProjectId == projectId);
        }

        private static async Task<string> Send(HttpMethod method, string path, string idToken)
        {
            string baseUrl = ApplicationBase.Instance.Environment.EnvironmentInfo.TcpsUrl;
            var request = new HttpRequestMessage(method, new Uri(new Uri(baseUrl), path));
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", idToken);
            using (HttpResponseMessage response = await s_Client.SendAsync(request))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }
    }
}
