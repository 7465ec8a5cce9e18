using System;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Models;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.ConnectApplications.Properties;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    /// <summary>
    /// The Brimeto Connect project of the active model, as the Connect pages are opened on it: the
    /// project's id, name and location (region), and the signed-in user's access token.
    /// </summary>
    public class BrimetoConnectParameters
    {
        public string ProjectId { get; set; }

        public string ProjectName { get; set; }

        public string Location { get; set; }

        public string AccessToken { get; set; }

        /// <summary>
        /// Reads the active model's Connect project from the Connect server (the
        /// <c>BrimetoConnectApiUrl</c> setting). Null, with the message to show, when the model
        /// belongs to no Connect project, nobody is signed in, the project is not the user's, or the
        /// server cannot be reached.
        /// </summary>
        public static BrimetoConnectParameters GetParameters(ILog log, out string errorMessage)
        {
            errorMessage = null;
            var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            string projectId = model?.ServerSource?.Properties.TcpsProjectId;
            if (string.IsNullOrWhiteSpace(projectId))
            {
                errorMessage = Resources.NotCommonProjectText;
                return null;
            }
            string accessToken = ApplicationBase.AccessManager?.CurrentSession?.Access_token;
            if (string.IsNullOrEmpty(accessToken))
            {
                errorMessage = Resources.SignInInfoText;
                return null;
            }

            try
            {
                Project project = Task.Run(() => Client(accessToken).GetProjectsAsync()).Result.FirstOrDefault(p => p.Identifier == projectId);
                if (project == null)
                {
                    errorMessage = Resources.ProjectAccessText;
                    return null;
                }
                return new BrimetoConnectParameters { ProjectId = project.Identifier, ProjectName = project.Name, Location = project.Location, AccessToken = accessToken };
            }
            catch (Exception e)
            {
                log.Error("The Brimeto Connect project " + projectId + " could not be read", e);
                errorMessage = Resources.OfflineInfoText;
                return null;
            }
        }

        /// <summary>Gets the address of the Connect server.</summary>
        internal static Uri ServiceUri
        {
            get { return new Uri(ApplicationBase.Instance.Environment.EnvironmentInfo.BrimetoConnectApiUrl); }
        }

        /// <summary>A client of the Connect server for the user of the access token.</summary>
        internal static BrimetoConnectClient Client(string accessToken)
        {
            return new BrimetoConnectClient(new BrimetoConnectClientConfig { ServiceURI = ServiceUri }, new TokenCredentialsProvider(accessToken));
        }
    }
}
