/*
 * Implements the project interface for the workspace API using WorkspaceApiSettings and a live
 * Connect client. GetProject, GetSettings and GetCurrentProject answer from the settings without
 * network access. GetMembers builds a fresh client on each call with the current session's access
 * token and maps the returned members to UserDetails. Client setup also sets the static
 * RegionsConfig.RegionsUri each time it runs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Common;
using Brimeto.Connect.Client.Models;
using Brimeto.Connect.WorkspaceApi.APIs;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    internal class ProjectApi : IProjectApi
    {
        // The environment's Connect API address (the BrimetoConnectApiUrl setting).
        private static string CONNECT_API_URL => ApplicationBase.Instance.Environment.EnvironmentInfo.BrimetoConnectApiUrl;

        private readonly WorkspaceApiSettings _workspaceApiSettings;

        public ProjectApi(WorkspaceApiSettings workspaceApiSettings)
        {
            _workspaceApiSettings = workspaceApiSettings;
        }

        /// <summary>
        /// Every member is returned with Status Active whatever the server holds. Profile fields
        /// are copied directly.
        /// </summary>
        public async Task<List<UserDetails>> GetMembers()
        {
            var client = InitBrimetoConnectClient();
            var project = client.GetProjectClient(_workspaceApiSettings.ProjectId, new System.Uri(CONNECT_API_URL));
            var person = await project.Members.GetAllAsync();

            var userDetails = new List<UserDetails>();
            foreach (var p in person)
            {
                var user = new UserDetails
                {
                    Id = p.Identifier,
                    FirstName = p.FirstName,
                    LastName = p.LastName,
                    Email = p.Email,
                    Status = UserStatus.Active,
                    Language = p.Language,
                    Role = p.Role,
                    TimeZone = p.TimeZone,
                    Thumbnail = p.Thumbnail
                };

                // Tiduuid is filled only when the member's Properties include that key; otherwise
                // it keeps its default.
                if (p.Properties.ContainsKey("tiduuid"))
                {
                    user.Tiduuid = p.Properties["tiduuid"].ToString();
                }
                userDetails.Add(user);
            }

            return userDetails;
        }

        public Task<ConnectProject> GetProject()
        {
            var project = new ConnectProject
            {
                Id = _workspaceApiSettings.ProjectId,
                Name = _workspaceApiSettings.ProjectName,
                Location = _workspaceApiSettings.Location
            };
            return Task.FromResult(project);
        }

        public Task<ProjectSettings> GetSettings()
        {
            // UnitSettings is parsed as JSON. The method is not async, so a parse error is thrown
            // directly to the caller instead of being returned as a faulted task.
            var formattingSettings = JsonConvert.DeserializeObject<FormattingSettings>(_workspaceApiSettings.UnitSettings);

            var settings = new ProjectSettings
            {
                Formatting = formattingSettings
            };

            return Task.FromResult(settings);
        }

        public Task SetProject(string projectId)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Unlike GetProject, only Id comes from the settings; Location and Name are the fixed
        /// literals "europe" and "Name placeholder".
        /// </summary>
        public Task<ConnectProject> GetCurrentProject()
        {
            return Task.FromResult(new ConnectProject
            {
                Id = _workspaceApiSettings.ProjectId,
                Location = "europe",
                Name = "Name placeholder",
            });
        }

        private BrimetoConnectClient InitBrimetoConnectClient()
        {
            var clientConfig = new BrimetoConnectClientConfig
            {
                ServiceURI = new System.Uri(CONNECT_API_URL)
            };
            // Uses the token of the session current at call time, or null when there is no
            // session.
            var tokenCredentialsProvider = new TokenCredentialsProvider(ApplicationBase.AccessManager.CurrentSession?.Access_token);
            var client = new BrimetoConnectClient(clientConfig, tokenCredentialsProvider);

            // "regions" is appended with no separator, so the base address needs a trailing slash
            // to give a .../regions path. This sets a static value shared across clients.
            RegionsConfig.RegionsUri = new System.Uri(CONNECT_API_URL + "regions");

            // The client's user is always the fixed name "Unknown".
            client.CurrentUser = new BrimetoConnectUser("Unknown");
            return client;
        }
    }
}
