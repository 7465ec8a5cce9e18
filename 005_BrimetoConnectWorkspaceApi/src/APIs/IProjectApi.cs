/*
 * Declares reads of the project, its members and its settings, and a SetProject call that takes a
 * project id string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The project the extension works in.
    /// </summary>
    public interface IProjectApi
    {
        Task<List<UserDetails>> GetMembers();

        Task<ConnectProject> GetProject();

        Task<ProjectSettings> GetSettings();

        Task SetProject(string projectId);

        Task<ConnectProject> GetCurrentProject();
    }
}
