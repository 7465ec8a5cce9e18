// Stand-in for the Brimeto Connect client library: the calls on one Connect project.
namespace Brimeto.Connect.Client
{
    public class ProjectClient
    {
        internal ProjectClient(ConnectHttp http, string projectId)
        {
            Files = new FilesClient(http, "projects/" + System.Uri.EscapeDataString(projectId) + "/");
        }

        /// <summary>The project's folders and files.</summary>
        public FilesClient Files { get; private set; }
    }
}
