// Stand-in for the model server client library (QuadriBIMClientAPI): what a server tells of itself.
namespace QuadriBIMClientAPI.Model
{
    public class QuadriInstanceInfo
    {
        public QuadriInstanceInfo(string aboutText, bool shareSelectedTasksSupport, bool userIsAdministrator)
        {
            AboutText = aboutText;
            ShareSelectedTasksSupport = shareSelectedTasksSupport;
            UserIsAdministrator = userIsAdministrator;
        }

        public string AboutText { get; private set; }

        /// <summary>Whether the server takes a share of some of a workset's tasks only.</summary>
        public bool ShareSelectedTasksSupport { get; private set; }

        /// <summary>Whether the logged on user administers the server.</summary>
        public bool UserIsAdministrator { get; private set; }
    }
}
