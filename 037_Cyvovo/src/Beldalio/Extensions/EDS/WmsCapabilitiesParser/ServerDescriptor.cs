namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    /// <summary>
    /// Utility class for ServerManager.
    /// </summary>
    internal class ServerDescriptor
    {
        #region === internal fields ===
        internal string uri;
        internal string friendlyName;
        #endregion

        #region === internal ServerDescriptor ===
        /// <summary>
        /// creates a server descriptor.
        /// </summary>
        /// <param name="uri">the uri of the server</param>
        /// <param name="friendlyName">the user-friendly name of the server</param>
        internal ServerDescriptor(string uri, string friendlyName)
        {
            // Both values are stored as given, and nothing here checks for null, empty or
            // duplicate uris.
            this.uri = uri;
            this.friendlyName = friendlyName;
        }
        #endregion
    }
}
