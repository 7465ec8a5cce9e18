namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// A status the server model shows in place of its project list (e.g. why no projects can be listed).
    /// <see cref="Empty"/> stands for no status: the projects are listed.
    /// </summary>
    public class ServerProjectInfoModel
    {
        /// <summary>
        /// No status.
        /// </summary>
        public static readonly ServerProjectInfoModel Empty = new ServerProjectInfoModel(string.Empty);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="statusText">The status shown</param>
        public ServerProjectInfoModel(string statusText)
        {
            StatusText = statusText ?? string.Empty;
        }

        /// <summary>
        /// The status shown; empty for no status.
        /// </summary>
        public string StatusText { get; private set; }
    }
}
