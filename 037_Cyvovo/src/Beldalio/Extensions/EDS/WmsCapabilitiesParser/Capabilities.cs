namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// The capabilities document of a Web Map Service (WMS 1.1.1 or 1.3.0): the service's title,
    /// its request addresses and its layers. Elements are matched by local name, so the
    /// document's namespace does not matter.
    /// </summary>
    public class Capabilities
    {
        #region === PRIVATE fields ===
        XElement root;
        Server server;
        #endregion

        #region === PUBLIC Capabilities ===
        /// <param name="filePath">file path of the capabilities xml as retrieved; none gives a document without layers</param>
        /// <param name="server">the server these capabilities describe</param>
        public Capabilities(string filePath, Server server)
        {
            this.server = server;
            root = string.IsNullOrEmpty(filePath) ? new XElement("WMT_MS_Capabilities") : XDocument.Load(filePath).Root;
        }
        #endregion

        #region === PUBLIC properties ===
        /// <summary>
        /// Gets the title of the service.
        /// </summary>
        public string ServiceTitle => Child(root, "Service", "Title")?.Value;

        /// <summary>
        /// Gets the address the capabilities are requested from.
        /// </summary>
        public string GetCapabilitiesRequestUri => OnlineResource("GetCapabilities");

        /// <summary>
        /// Gets the address maps are requested from.
        /// </summary>
        public string GetMapRequestUri => OnlineResource("GetMap");

        /// <summary>
        /// Gets the top layers of the service.
        /// </summary>
        public IEnumerable<WmsLayer> WmsLayers
        {
            get
            {
                var capability = Child(root, "Capability");
                if (capability == null)
                {
                    return Enumerable.Empty<WmsLayer>();
                }
                return capability.Elements().Where(x => x.Name.LocalName == "Layer")
                    .Select(x => new WmsLayer(null) { XElementLayer = x }).ToList();
            }
        }
        #endregion

        #region === PRIVATE methods ===
        /// <summary>
        /// The HTTP GET address of a request type (Capability/Request/&lt;type&gt;/DCPType/HTTP/Get/OnlineResource).
        /// </summary>
        string OnlineResource(string requestType)
        {
            var resource = Child(root, "Capability", "Request", requestType, "DCPType", "HTTP", "Get", "OnlineResource");
            return resource?.Attributes().FirstOrDefault(a => a.Name.LocalName == "href")?.Value;
        }

        static XElement Child(XElement element, params string[] path)
        {
            foreach (var name in path)
            {
                element = element?.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            }
            return element;
        }
        #endregion
    }
}
