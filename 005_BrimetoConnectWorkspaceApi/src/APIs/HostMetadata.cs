namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Describes the host program the extension runs in.
    /// </summary>
    public class HostMetadata
    {
        public string Name { get; set; }
    }
}
