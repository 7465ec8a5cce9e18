using System.Windows.Forms;
using Brimeto.Connect.WorkspaceApi;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    /// <summary>
    /// What the host APIs answer the Connect extension from: one instance is shared by every API of
    /// a client, so a changed project or token reaches them all.
    /// </summary>
    public class WorkspaceApiSettings
    {
        public string ProjectId { get; set; }

        public string ProjectName { get; set; }

        public string Location { get; set; }

        public string AccessToken { get; set; }

        /// <summary>
        /// Language of the user interface, as the user settings report it.
        /// </summary>
        public string UiLanguage { get; set; }

        /// <summary>
        /// The project's unit formatting, as JSON.
        /// </summary>
        public string UnitSettings { get; set; }

        /// <summary>
        /// What the property panel shows, as JSON.
        /// </summary>
        public string ModelData { get; set; }

        /// <summary>
        /// The control the APIs run their UI work on.
        /// </summary>
        public Control UiControl { get; set; }

        /// <summary>
        /// The client that sends events to the extension.
        /// </summary>
        public WorkspaceAPIClient WorkspaceApiClient { get; set; }

        public bool IsLiveSharingDemo { get; set; }

        /// <summary>
        /// The viewer API of the client, which the extension API publishes through.
        /// </summary>
        internal ViewerApi ViewerApi { get; set; }
    }
}
