/*
 * Turns property-panel calls from the workspace API into .NET events. ChangeMode, Close and
 * OpenPropertySetManager each raise their event if it has subscribers and then return a completed
 * task. GetPropertyPanelData parses the settings' ModelData JSON.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Brimeto.Connect.WorkspaceApi.APIs;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    internal class PropertyPanelApi : IPropertyPanelApi
    {
        public event EventHandler OnClose;
        public event EventHandler OnOpenPsetManager;
        public event EventHandler<string> OnModeChanged; 

        private readonly WorkspaceApiSettings _workspaceApiSettings;

        public PropertyPanelApi(WorkspaceApiSettings workspaceApiSettings)
        {
            _workspaceApiSettings = workspaceApiSettings;
        }

        public Task ChangeMode(string mode)
        {
            if (OnModeChanged != null) OnModeChanged.Invoke(this, mode);
            return Task.CompletedTask;
        }

        public Task Close()
        {
            // Close and OpenPropertySetManager pass null instead of EventArgs.Empty, so their
            // handlers must not read the args.
            if (OnClose != null) OnClose(this, null);
            return Task.CompletedTask;
        }

        public Task OpenPropertySetManager()
        {
            if (OnOpenPsetManager != null)
                OnOpenPsetManager(this, null);
            return Task.CompletedTask;
        }

        public Task<PropertyPanelData> GetPropertyPanelData()
        {
            // A JSON error is thrown synchronously, because this method is not async.
            var dataPanelData = JsonConvert.DeserializeObject<PropertyPanelData>(_workspaceApiSettings.ModelData);            
            return Task.FromResult(dataPanelData);
        }
    }
}
