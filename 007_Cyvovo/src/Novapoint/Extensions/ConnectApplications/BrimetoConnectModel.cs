namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    /// <summary>
    /// A model of a Brimeto Connect project shown in the viewer: the project file and its version.
    /// </summary>
    public class BrimetoConnectModel
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string VersionId { get; set; }
    }
}
