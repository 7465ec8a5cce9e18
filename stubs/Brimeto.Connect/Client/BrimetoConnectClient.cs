// Stand-in for the Brimeto Connect client library: the client of one Connect server, for the signed-in user.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Models;

namespace Brimeto.Connect.Client
{
    public class BrimetoConnectClient
    {
        private readonly ConnectHttp m_Http;
        private readonly Uri m_ServiceUri;
        private readonly TokenCredentialsProvider m_Credentials;

        /// <param name="serviceUri">The Connect server's API address.</param>
        public BrimetoConnectClient(Uri serviceUri)
            : this(new BrimetoConnectClientConfig { ServiceURI = serviceUri }, null)
        {
        }

        /// <param name="credentials">The token to sign requests with; without it, the current user's.</param>
        public BrimetoConnectClient(BrimetoConnectClientConfig config, TokenCredentialsProvider credentials)
        {
            m_ServiceUri = config.ServiceURI;
            m_Credentials = credentials;
            m_Http = new ConnectHttp(m_ServiceUri, Token);
        }

        private string Token()
        {
            return m_Credentials?.AccessToken ?? CurrentUser?.AuthenticationToken;
        }

        /// <summary>The signed-in user; its token signs every request.</summary>
        public BrimetoConnectUser CurrentUser { get; set; }

        /// <summary>Finds the user the access token was issued to and makes it the current user.</summary>
        public async Task<BrimetoConnectUser> InitializeBrimetoConnectUserAsync(string accessToken)
        {
            var http = new ConnectHttp(m_ServiceUri, () => accessToken);
            User user = await http.GetAsync<User>("users/me").ConfigureAwait(false);
            CurrentUser = new BrimetoConnectUser(user.Identifier, accessToken);
            return CurrentUser;
        }

        public Task<List<Project>> GetProjectsAsync()
        {
            return m_Http.GetAsync<List<Project>>("projects");
        }

        /// <returns>The project as made, with its identifier and root folder.</returns>
        public Task<Project> CreateProjectAsync(Project project)
        {
            return m_Http.PostJsonAsync<Project>("projects", project);
        }

        public Task<ProjectClient> GetProjectClientAsync(Project project)
        {
            return Task.FromResult(new ProjectClient(m_Http, project.Identifier));
        }

        /// <param name="serviceUri">The Connect server (region) the project is kept on.</param>
        public ProjectClient GetProjectClient(string projectId, Uri serviceUri)
        {
            return new ProjectClient(new ConnectHttp(serviceUri, Token), projectId);
        }
    }
}
