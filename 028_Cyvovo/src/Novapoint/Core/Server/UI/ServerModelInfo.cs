namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// A status a server entity shows among its models (e.g. why it has none). <see cref="Empty"/> stands for no
    /// status.
    /// </summary>
    public class ServerModelInfo
    {
        /// <summary>
        /// No status.
        /// </summary>
        public static readonly ServerModelInfo Empty = new ServerModelInfo(string.Empty);

        private readonly string m_StatusText;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="statusText">The status shown</param>
        public ServerModelInfo(string statusText)
        {
            m_StatusText = statusText ?? string.Empty;
        }

        /// <summary>
        /// The status shown.
        /// </summary>
        public override string ToString()
        {
            return m_StatusText;
        }
    }
}
