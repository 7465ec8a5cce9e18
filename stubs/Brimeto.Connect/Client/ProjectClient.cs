// Stand-in for the Brimeto Connect client library: the calls on one Connect project.
namespace Brimeto.Connect.Client
{
    public class ProjectClient
    {
        internal ProjectClient(ConnectHttp http, string projectId)
        {
            string projectPath = "projects/" + System.Uri.EscapeDataString(projectId) + "/";
            Files = new FilesClient(http, projectPath);
            Members = new MembersClient(http, projectPath);
            Views = new ViewsClient(http, projectPath);
        }

        /// <summary>The project's folders and files.</summary>
        public FilesClient Files { get; private set; }

        /// <summary>The project's members.</summary>
        public MembersClient Members { get; private set; }

        /// <summary>The project's saved views.</summary>
        public ViewsClient Views { get; private set; }
    }
}
