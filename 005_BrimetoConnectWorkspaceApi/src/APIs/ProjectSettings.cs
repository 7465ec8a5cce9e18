namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Settings of the project.
    /// </summary>
    public class ProjectSettings
    {
        public FormattingSettings Formatting { get; set; }
    }
}
