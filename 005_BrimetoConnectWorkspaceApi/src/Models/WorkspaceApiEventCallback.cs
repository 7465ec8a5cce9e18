using System.Collections.Generic;
using Brimeto.Connect.WorkspaceApi.APIs;

namespace Brimeto.Connect.WorkspaceApi.Models
{
    /// <summary>
    /// Base event callback class
    /// </summary>
    public abstract class EventCallback<TData>
    {
        /// <summary>
        /// Event identifier
        /// </summary>
        public abstract string EventId { get; }

        /// <summary>
        /// Sent as the event payload's Data by ConstructEventMessage.
        /// </summary>
        public TData Data { get; set; }
    }

    /// <summary>
    /// Base event callback class
    /// </summary>
    public abstract class EventCallback
    {
        /// <summary>
        /// Event identifier
        /// </summary>
        public abstract string EventId { get; }
    }

    /// <summary>
    /// Event callback that is invoked when the extension connects to a different workspace project
    /// </summary>
    public class ProjectChangedCallback : EventCallback<ChangedProject>
    {
        public override string EventId => CallbackEvent.Project.OnChanged;
    }


    /// <summary>
    /// Event callback invoked when project settings are changed
    /// </summary>
    public class ProjectSettingsChangedCallback : EventCallback<ChangedProjectSettings>
    {
        public override string EventId => CallbackEvent.Project.OnSettingsChanged;
    }

    /// <summary>
    /// Event callback invoked when user settings are changed
    /// </summary>
    public class UserSettingsChangedCallback : EventCallback<ChangedUserSettings>
    {
        public override string EventId => CallbackEvent.User.OnSettingsChanged;
    }

    /// <summary>
    /// Event callback triggered when the viewer selection changes
    /// </summary>
    public class ViewerSelectionCallback : EventCallback<IList<ModelObjectIds>>
    {
        public override string EventId => CallbackEvent.Viewer.OnSelectionChanged;
    }

    /// <summary>
    /// Event callback triggered when viewer icon is picked
    /// </summary>
    public class ViewerIconPickCallback : EventCallback<IList<PointIcon>>
    {
        public override string EventId => CallbackEvent.Viewer.OnIconPicked;
    }

    /// <summary>
    /// Event callback triggered when viewer is picked with mouse hover
    /// </summary>
    public class ViewerPickCallback : EventCallback<PointPickedDetail>
    {
        public override string EventId => CallbackEvent.Viewer.OnPicked;
    }

    /// <summary>
    /// Event callback triggered when viewer camera position or angle changes
    /// </summary>
    public class ViewerCameraChangedCallback : EventCallback<Camera>
    {
        public override string EventId => CallbackEvent.Viewer.OnCameraChanged;
    }

    /// <summary>
    /// Event callback triggered when the model state changes (e.g. the model is transformed,
    /// or names of configurations or discipline models change or model objects are removed or added)
    /// The event is not triggered when the model objects are hidden or shown, nor when the color and opacity are set
    /// </summary>
    public class ViewerModelStateChangedCallback : EventCallback<ModelSpec>
    {
        public override string EventId => CallbackEvent.Viewer.OnModelStateChanged;
    }

    /// <summary>
    /// Event callback triggered when the model reset from external
    /// </summary>
    public class ViewerModelResetCallback : EventCallback
    {
        public override string EventId => CallbackEvent.Viewer.OnModelReset;
    }

    /// <summary>
    /// Event callback invoked when access token is renewed.
    /// The extension session will later be invalidated and this event will be issued again with a new value, too.
    /// </summary>
    public class ExtensionAccessTokenCallback : EventCallback<string>
    {
        public override string EventId => CallbackEvent.Extension.AccessToken;
    }

    /// <summary>
    /// Event callback invoked when models panel configuration has been changed from outside the extension.
    /// </summary>
    public class ModelsPanelConfigChangedCallback : EventCallback<ChangedModelsPanelConfig>
    {
        public override string EventId => CallbackEvent.ModelsPanel.OnConfigChanged;
    }

    /// <summary>
    /// Event callback invoked by the rosetta host (web browser) after the user has gone to close the browser tab.
    /// </summary>
    public class ExtensionClosingCallback : EventCallback<bool>
    {
        public override string EventId => CallbackEvent.Extension.Closing;
    }

    /// <summary>
    /// Event callback invoked when the extension session becomes invalid, e.g. when the user signs out.
    /// </summary>
    public class ExtensionSessionInvalidCallback : EventCallback<bool>
    {
        public override string EventId => CallbackEvent.Extension.SessionInvalid;
    }

    /// <summary>
    /// Event callback invoked when the user signs out.
    /// </summary>
    public class ExtensionSessionLogOutCallback : EventCallback<bool>
    {
        public override string EventId => CallbackEvent.Extension.SessionLogout;
    }

    /// <summary>
    /// Event callback invoked when extension broadcast messages are delivered to the extension.
    /// Broadcast messages are targeted to specific extension type.
    /// </summary>
    public class ExtensionBroadcastCallback : EventCallback<object>
    {
        public override string EventId => CallbackEvent.Extension.Broadcast;
    }

    /// <summary>
    /// Event callback triggered when the settings of the active viewer - the one showing this extension - are changed in connect.
    /// </summary>
    public class ViewerSettingsChangedCallback : EventCallback<ChangedViewerSettings>
    {
        public override string EventId => CallbackEvent.Viewer.OnSettingsChanged;
    }

    /// <summary>
    /// Event callback triggered when the active viewer tool is changed
    /// </summary>
    public class ViewerToolChangedCallback : EventCallback<ChangedViewerTool>
    {
        public override string EventId => CallbackEvent.Viewer.OnToolChanged;
    }

    /// <summary>
    /// Event callback invoked when the data table configuration has been changed.
    /// </summary>
    public class DataTableConfigChangedCallback : EventCallback<ChangedDataTableConfig>
    {
        public override string EventId => CallbackEvent.DataTable.OnConfigChanged;
    }

    /// <summary>
    /// Event callback triggered when user invokes a view action
    /// </summary>
    public class ViewActionCallback : EventCallback<ViewAction>
    {
        public override string EventId => CallbackEvent.View.OnViewAction;
    }

    /// <summary>
    /// Event callback for model changes in the property panel
    /// </summary>
    public class PropertyPanelModelChangedCallback : EventCallback<PropertyPanelData>
    {
        public override string EventId => CallbackEvent.PropertyPanel.OnModelChanged;
    }
} 
