/*
 * Async contract for activating a named tool with options, adding or removing point icons singly
 * or as lists, reading the current icons and applying a camera preset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    internal interface IMarkerSupportBcfTopics
    {
        Task ActivateTool(string name, ToolOptions options);
        Task AddIcon(PointIcon pointIcon);
        Task AddIcon(List<PointIcon> pointIcon);
        Task RemoveIcon(PointIcon pointIcon);
        Task RemoveIcon(List<PointIcon> pointIcon);
        Task<List<PointIcon>> GetIcon();
        Task SetCamera(CameraPreset camera);
    }
}
