namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System;
    using System.Web;

    /// <summary>
    /// Summary description for Server.
    /// </summary>
    public class Server
    {
        #region === PRIVATE fields ===
        Capabilities capabilities;
        #endregion

        #region === PUBLIC Server ===
        /// <summary>
        /// The server object that gives an interface for retrieve and map requests.
        /// </summary>
        /// <param name="filePath">
        /// file path of the capabilities xml as retrieved
        /// </param>
        public Server(string filePath)
        {
            // The Capabilities object gets this server as a back-reference, and it is built before
            // any property here can be read.
            capabilities = new Capabilities(filePath, this);
        }
        #endregion

        #region === PUBLIC properties ===
        public Capabilities Capabilities
        {
            get { return capabilities; }
        }

        // PUBLIC PROPERTIES OF CHILD OBJECT(S).
        /// <summary>
        /// Gets the wms service uri.
        /// </summary>
        /// <value>The uri.</value>
        public System.Uri Uri => new Uri(capabilities.GetCapabilitiesRequestUri);

        #endregion

        #region === PUBLIC methods ===
        /// <summary>
        /// Creates a map request using the Server's capabilities.
        /// </summary>
        /// <returns>a <see cref="MapRequestBuilder"/></returns>
        public MapRequestBuilder CreateMapRequest()
        {
            // Every call makes a new Uri and builder. new Uri throws if GetMapRequestUri is null
            // or not an absolute URI.
            return new MapRequestBuilder(new Uri(capabilities.GetMapRequestUri));
        }
        #endregion
    }
}
