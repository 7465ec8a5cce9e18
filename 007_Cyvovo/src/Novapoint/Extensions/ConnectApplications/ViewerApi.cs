using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.ConnectApplications.WorkspaceApi.Extensions;
using CameraTC = Brimeto.Connect.WorkspaceApi.APIs.Camera;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    /// <summary>
    /// The viewer API a Connect page calls: the views, camera and snapshots of the viewer
    /// (<see cref="IViewSupportBcfTopics"/>), its markers and tools (<see cref="MarkerSupportBcfTopics"/>),
    /// the selection of model objects (<see cref="LinkingModelObjectsBcfTopics"/>), and the live
    /// sharing publish of the active model.
    /// </summary>
    internal class ViewerApi : IViewerApi
    {
        private readonly WorkspaceApiSettings m_Settings;
        private readonly IViewSupportBcfTopics m_ViewSupport;
        private readonly LinkingModelObjectsBcfTopics m_Linking;

        public ViewerApi(WorkspaceApiSettings settings, IViewSupportBcfTopics viewSupport)
        {
            m_Settings = settings;
            m_ViewSupport = viewSupport;
            m_Linking = new LinkingModelObjectsBcfTopics(settings);
            MarkerSupportBcfTopics = new MarkerSupportBcfTopics(settings);
        }

        public MarkerSupportBcfTopics MarkerSupportBcfTopics { get; private set; }

        /// <summary>The project models the viewer shows; the state the page asks for is not told apart.</summary>
        public Task<List<ModelSpec>> GetModels(string state)
        {
            return m_ViewSupport.GetModels();
        }

        public Task<CameraTC> GetCamera()
        {
            return m_ViewSupport.GetCamera();
        }

        public Task SetCamera(CameraPreset camera)
        {
            return MarkerSupportBcfTopics.SetCamera(camera);
        }

        public Task<string> GetSnapshot()
        {
            return m_ViewSupport.GetSnapshot();
        }

        public Task<List<SectionPlane>> GetSectionPlanes()
        {
            return m_ViewSupport.GetSectionPlanes();
        }

        public Task ActivateTool(string name, ToolOptions options)
        {
            return MarkerSupportBcfTopics.ActivateTool(name, options);
        }

        public Task AddIcon(List<PointIcon> icons)
        {
            return MarkerSupportBcfTopics.AddIcon(icons);
        }

        public Task RemoveIcon(List<PointIcon> icons)
        {
            return MarkerSupportBcfTopics.RemoveIcon(icons);
        }

        public Task<List<PointIcon>> GetIcon()
        {
            return MarkerSupportBcfTopics.GetIcon();
        }

        public Task SetSelection(ObjectSelector selector, string mode)
        {
            return m_Linking.SetSelection(selector, mode);
        }

        public Task<List<ModelObjectIds>> GetSelection()
        {
            return m_Linking.GetSelection();
        }

        public Task<List<string>> ConvertToObjectIds(string modelId, List<int> runtimeIds)
        {
            return m_Linking.ConvertToObjectIds(modelId, runtimeIds);
        }

        public Task<List<int>> ConvertToObjectRuntimeIds(string modelId, List<string> objectIds)
        {
            return m_Linking.ConvertToObjectRuntimeIds(modelId, objectIds);
        }

        /// <summary>
        /// Publishes the active model to the project: its file goes up to the project's root folder,
        /// and the page is told (livesharing.publishingFinished) with the file as the model.
        /// </summary>
        public async Task PublishWindowToProject()
        {
            var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model == null || !File.Exists(model.FileName))
                return;
            var client = BrimetoConnectParameters.Client(m_Settings.AccessToken);
            var project = (await client.GetProjectsAsync().ConfigureAwait(false)).FirstOrDefault(p => p.Identifier == m_Settings.ProjectId);
            if (project == null)
                return;
            var files = client.GetProjectClient(project.Identifier, BrimetoConnectParameters.ServiceUri).Files;
            Brimeto.Connect.Client.Models.FolderItem file;
            using (var content = File.OpenRead(model.FileName))
                file = await files.UploadAsync(project.RootFolderIdentifier, content, Path.GetFileName(model.FileName)).ConfigureAwait(false);
            m_Settings.WorkspaceApiClient?.SendEvent(new PublishingFinishedCallback
            {
                Data = new ModelSpec { Id = file.Identifier, Name = file.Name, VersionId = file.VersionIdentifier }
            });
        }
    }
}
