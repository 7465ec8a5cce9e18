namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A model loaded in the viewer: the project file it was read from, and that file's version.
    /// </summary>
    public class ModelSpec
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string VersionId { get; set; }
    }
}
