namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Root of the API the host exposes to the extension; every property is a sub-API whose
    /// interface members the client maps by name.
    /// </summary>
    public class WorkspaceAPI
    {
        public IDataTableApi DataTable { get; set; }

        public IExtensionApi Extension { get; set; }

        public IMarkupApi Markup { get; set; }

        public IProjectApi Project { get; set; }

        public IPropertyPanelApi PropertyPanel { get; set; }

        public IUserApi User { get; set; }

        public IViewApi View { get; set; }

        public IViewerApi Viewer { get; set; }
    }
}
