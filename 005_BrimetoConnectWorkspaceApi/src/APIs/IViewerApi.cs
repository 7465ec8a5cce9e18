/*
 * Declares the viewer calls: its models, camera, snapshot, section planes, tools, point icons and
 * object selection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The viewer showing the models.
    /// </summary>
    public interface IViewerApi
    {
        /// <summary>
        /// The models are filtered by a state string.
        /// </summary>
        Task<List<ModelSpec>> GetModels(string state);

        Task<Camera> GetCamera();

        Task SetCamera(CameraPreset camera);

        Task<string> GetSnapshot();

        Task<List<SectionPlane>> GetSectionPlanes();

        Task ActivateTool(string name, ToolOptions options);

        Task AddIcon(List<PointIcon> icons);

        Task RemoveIcon(List<PointIcon> icons);

        Task<List<PointIcon>> GetIcon();

        /// <summary>
        /// The selector groups integer runtime ids by model through ModelObjectIds; mode is a free
        /// string.
        /// </summary>
        Task SetSelection(ObjectSelector selector, string mode);

        Task<List<ModelObjectIds>> GetSelection();

        /// <summary>
        /// Converts integer runtime ids to string object ids within the one model named by modelId;
        /// ConvertToObjectRuntimeIds goes the other way.
        /// </summary>
        Task<List<string>> ConvertToObjectIds(string modelId, List<int> runtimeIds);

        Task<List<int>> ConvertToObjectRuntimeIds(string modelId, List<string> objectIds);
    }
}
