/*
 * Declares reads of the signed-in user. GetSettings returns UserSettings, while GetUserSettings
 * returns a ConnectUser.
 */
using System.Threading.Tasks;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The signed-in user.
    /// </summary>
    public interface IUserApi
    {
        Task<UserSettings> GetSettings();

        Task<ConnectUser> GetUser();

        Task<ConnectUser> GetUserSettings();
    }
}
