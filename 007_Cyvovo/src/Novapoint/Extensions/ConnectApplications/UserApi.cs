/*
 * Answers user queries for the workspace API. The UI language comes from WorkspaceApiSettings, and
 * the identity is read from AccessManager.CurrentUser at each call. GetUser and GetUserSettings
 * return the same data.
 */
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    internal class UserApi : IUserApi
    {
        private readonly WorkspaceApiSettings _workspaceApiSettings;

        public UserApi(WorkspaceApiSettings workspaceApiSettings)
        {
            _workspaceApiSettings = workspaceApiSettings;
        }

        public Task<UserSettings> GetSettings()
        {
            var userSettings = new UserSettings
            {
                Language = _workspaceApiSettings.UiLanguage
            };
            return Task.FromResult(userSettings);
        }

        public Task<ConnectUser> GetUser()
        {
            // The whole FullName goes into FirstName, LastName is left empty, and Email holds
            // SignInName.
            return Task.FromResult(new ConnectUser
            {
                Id = ApplicationBase.AccessManager.CurrentUser.ID,
                FirstName = ApplicationBase.AccessManager.CurrentUser.FullName,
                LastName = "",
                Email = ApplicationBase.AccessManager.CurrentUser.SignInName
            });
        }

        public Task<ConnectUser> GetUserSettings()
        {
            return Task.FromResult(new ConnectUser
            {
                Id = ApplicationBase.AccessManager.CurrentUser.ID,
                FirstName = ApplicationBase.AccessManager.CurrentUser.FullName,
                LastName = "",
                Email = ApplicationBase.AccessManager.CurrentUser.SignInName
            });
        }
    }
}
