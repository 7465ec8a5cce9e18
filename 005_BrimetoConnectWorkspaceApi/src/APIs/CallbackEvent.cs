/*
 * Each nested class stands for one sub-API, and each of its fields holds the full event name,
 * prefixed by that sub-API's name in camel case.
 */
namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Names of the events sent to the extension: the sub-API and the event in camel case, joined by a dot
    /// (the same form as the API paths the extension calls).
    /// </summary>
    public static class CallbackEvent
    {
        /// <summary>
        /// The fields are static readonly rather than const, so they cannot serve as switch case
        /// labels or attribute arguments; incoming event names are matched by string comparison.
        /// </summary>
        public static class DataTable
        {
            public static readonly string OnConfigChanged = "dataTable.onConfigChanged";
        }

        public static class Extension
        {
            /// <summary>
            /// Unlike most events, the Extension events have no "on" prefix; each value is used
            /// exactly as written, so the name must match the one the host sends.
            /// </summary>
            public static readonly string AccessToken = "extension.accessToken";
            public static readonly string Broadcast = "extension.broadcast";
            public static readonly string Closing = "extension.closing";
            public static readonly string SessionInvalid = "extension.sessionInvalid";
            public static readonly string SessionLogout = "extension.sessionLogout";
        }

        public static class ModelsPanel
        {
            public static readonly string OnConfigChanged = "modelsPanel.onConfigChanged";
        }

        public static class Project
        {
            public static readonly string OnChanged = "project.onChanged";
            public static readonly string OnSettingsChanged = "project.onSettingsChanged";
        }

        public static class PropertyPanel
        {
            public static readonly string OnModelChanged = "propertyPanel.onModelChanged";
        }

        public static class User
        {
            public static readonly string OnSettingsChanged = "user.onSettingsChanged";
        }

        /// <summary>
        /// View and Viewer are separate sub-APIs with the prefixes "view." and "viewer.", so an
        /// event must be looked for under the right one.
        /// </summary>
        public static class View
        {
            public static readonly string OnViewAction = "view.onViewAction";
        }

        public static class Viewer
        {
            /// <summary>
            /// Each viewer event shares the "viewer." prefix, so a handler can tell the sub-API
            /// from the text before the dot.
            /// </summary>
            public static readonly string OnCameraChanged = "viewer.onCameraChanged";
            public static readonly string OnIconPicked = "viewer.onIconPicked";
            public static readonly string OnModelReset = "viewer.onModelReset";
            public static readonly string OnModelStateChanged = "viewer.onModelStateChanged";
            public static readonly string OnPicked = "viewer.onPicked";
            public static readonly string OnSelectionChanged = "viewer.onSelectionChanged";
            public static readonly string OnSettingsChanged = "viewer.onSettingsChanged";
            public static readonly string OnToolChanged = "viewer.onToolChanged";
        }
    }
}
