/*
 * Contract for view operations: selecting a view by id, and asynchronously fetching a snapshot
 * string, the model list, the camera and section planes, plus current and file model lists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;
using CameraTC = Brimeto.Connect.WorkspaceApi.APIs.Camera;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    internal interface IViewSupportBcfTopics
    {
        void SelectView(string viewId);
        Task<string> GetSnapshot();
        Task<List<ModelSpec>> GetModels();
        Task<CameraTC> GetCamera();
        Task<List<SectionPlane>> GetSectionPlanes();
        List<BrimetoConnectModel> CurrentTCModels { get; set; }
        List<BrimetoConnectModel> TCModelFiles { get; }
    }
}
