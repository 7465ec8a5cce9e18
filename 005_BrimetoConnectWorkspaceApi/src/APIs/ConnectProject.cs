namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The project the extension works in.
    /// </summary>
    public class ConnectProject
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Location { get; set; }
    }
}
