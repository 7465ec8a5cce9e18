/*
 * Every request is asynchronous and returns a Task, except Host, which is read at once; GoTo takes
 * either a plain route key string or an IRouteKey with embed parameters.
 */
using System.Threading.Tasks;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The extension's own requests to its host.
    /// </summary>
    public interface IExtensionApi
    {
        Task<bool> Broadcast(object message);

        Task<bool> Configure(ExtensionSource config);

        Task<string> RequestPermission(string permission);

        Task<bool> SetStatusMessage(string message);

        Task<string> GetStatusMessage();

        Task<string> GetPermission(string permission);

        Task<bool> GoToSettings();

        Task<bool> GoTo(string routeKey);

        Task<bool> GoTo(IRouteKey routeKey, Viewer3DEmbedProperties parameters);

        Task<bool> RequestFocus();

        HostMetadata Host { get; }
    }
}
