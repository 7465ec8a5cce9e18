using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Extensions.ConnectApplications.Helpers;
using CameraTC = Brimeto.Connect.WorkspaceApi.APIs.Camera;
using View = Brimeto.Connect.Client.Models.View;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    /// <summary>
    /// The viewer side of the topics page: it opens a topic's saved view (read from the Connect
    /// project) in the active plan or 3D view, and tells the page the active view's camera, a
    /// snapshot of it and the project models shown.
    /// </summary>
    internal class ViewSupportBcfTopics : IViewSupportBcfTopics
    {
        private readonly WorkspaceApiSettings m_Settings;

        public ViewSupportBcfTopics(WorkspaceApiSettings settings)
        {
            m_Settings = settings;
            CurrentTCModels = new List<BrimetoConnectModel>();
        }

        /// <summary>The project models the page was last told of.</summary>
        public List<BrimetoConnectModel> CurrentTCModels { get; set; }

        /// <summary>The active model, when it is a model of the page's project: its model file and version.</summary>
        public List<BrimetoConnectModel> TCModelFiles
        {
            get
            {
                var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                var properties = model?.ServerSource?.Properties;
                if (properties == null || properties.TcpsProjectId != m_Settings.ProjectId)
                    return new List<BrimetoConnectModel>();
                return new List<BrimetoConnectModel> { new BrimetoConnectModel { Id = properties.ModelGuid, Name = model.Name, VersionId = properties.SynchronizationId.ToString() } };
            }
        }

        /// <summary>Moves the active plan or 3D view to the camera of the project's saved view.</summary>
        public void SelectView(string viewId)
        {
            View view = Task.Run(() => BrimetoConnectParameters.Client(m_Settings.AccessToken)
                .GetProjectClient(m_Settings.ProjectId, BrimetoConnectParameters.ServiceUri).Views.GetAsync(viewId)).Result;
            if (view?.Camera == null)
                return;
            m_Settings.UiControl.InvokeOnUiThreadIfRequired(() =>
            {
                var window = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow();
                if (window is Window2D)
                    TopicsHelper.Zoom2D(view.Camera, (Window2D)window);
                else if (window is Window3D)
                    TopicsHelper.Zoom3D(view.Camera, (Window3D)window);
            });
        }

        public Task<string> GetSnapshot()
        {
            return Task.FromResult(Novapoint.Instance.GetSnapshotOfActiveGraphicalWindowAsBase64("image/png"));
        }

        public Task<List<ModelSpec>> GetModels()
        {
            CurrentTCModels = TCModelFiles;
            return Task.FromResult(CurrentTCModels.Select(m => new ModelSpec { Id = m.Id, Name = m.Name, VersionId = m.VersionId }).ToList());
        }

        /// <summary>The camera of the active plan or 3D view; a camera at the origin when no such view is active.</summary>
        public Task<CameraTC> GetCamera()
        {
            var window = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as OsgWindow;
            if (window == null)
                return Task.FromResult(new CameraTC());
            var camera = new QuadriCamera(window.CameraPosition, window.CameraDirection, window.CameraUpVector, (window as Window3D)?.FieldOfView ?? 0.0);
            if (window is Window2D)
                camera.ZoomFactor = ((Window2D)window).ScaleFactor;
            return Task.FromResult(TopicsHelper.ConvertQuadriCameraToConnectCamera(camera));
        }

        /// <summary>The views cut the models with no planes.</summary>
        public Task<List<SectionPlane>> GetSectionPlanes()
        {
            return Task.FromResult(new List<SectionPlane>());
        }
    }
}
