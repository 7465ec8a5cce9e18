using System;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Net;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Extensions.EDS.WmtsCapabilities
{

    /// <summary>
    /// Holds information which is present in the capabilities document provided at OGC WMTS services.
    /// </summary>
    internal class Capabilities
    {
        private readonly Uri m_BaseUri;


        #region Properties

        /// <summary>
        /// Gets the base URI.
        /// </summary>
        public Uri BaseUri
        {
            get
            {
                return m_BaseUri;
            }
        }

        /// <summary>
        /// Gets the layers provided from the connected WMTS service.
        /// </summary>
        public List<Layer> Layers { get; private set; } = new List<Layer>();

        /// <summary>
        /// Gets the matrix sets provided from the connected WMTS service.
        /// </summary>
        public List<MatrixSet> MatrixSets { get; private set; } = new List<MatrixSet>();

        #endregion

        #region Init

        /// <summary>
        /// Constructs the Capabilities document. Passes the request of Capabilities and parses the result.
        /// </summary>
        /// <param name="baseUri">base URI used to construct the full URL for the request</param>
        public Capabilities(Uri baseUri)
        { 
            // Each pass sends one GetCapabilities request. The loop repeats only after the user
            // confirms credentials on a 401, and ends on success, any other error or a cancelled
            // dialog.
            while (true)
            {
                // Constructs the full URL and parses it into a WebRequest.
                string baseUrl = baseUri.ToString();
                string charMark = (baseUrl.Contains("?")) ? "&" : "?";
                Uri fullUri = new Uri(baseUrl+charMark+"service=WMTS&version=1.0.0&request=GetCapabilities");
                baseUrl = fullUri.ToString();
                string module = baseUrl.Substring(0, baseUrl.IndexOf(fullUri.Host));
                module = module.Substring(fullUri.Scheme.Length + "://".Length);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(fullUri);

                // Checks if there are credentials provided and fills the authentication part of the header in the request.
                if (module.EndsWith("@"))
                {  
                    // Drops the trailing "@" so "user:pw" becomes the Basic credential. It is sent
                    // with the first request instead of waiting for a challenge.
                    module = module.Substring(0, module.Length - 1);
                    string credentials = Convert.ToBase64String(Encoding.Default.GetBytes(module));
                    request.Headers["Authorization"] = "Basic " + credentials;
                }
                // Five seconds. A timeout arrives as a WebException without a response.
                request.Timeout = 5000;
                
                // Pass the request.
                HttpWebResponse webResponse = null;
                try
                {
                    webResponse = (HttpWebResponse)request.GetResponse();

                    // Get the response.
                    XmlDocument document = new XmlDocument();
                    // With no resolver, DTDs or external entities referenced by the response are
                    // not fetched.
                    document.XmlResolver = null;
                    document.Load(webResponse.GetResponseStream());

                    // Parse the response XML document to fill the layer and MatrixSet property.
                    foreach (var item in document.ChildNodes)
                    {
                        if (item.GetType() == typeof(XmlElement))
                        {
                            XmlElement itemElement = (XmlElement)item;
                            // Only the unprefixed root name matches. A root written with a prefix
                            // yields no layers, no matrix sets and no error.
                            if (itemElement.Name == "Capabilities")
                            {
                                parseCapabilities(itemElement);
                            }
                        }
                    }

                    InvalidCredentials = false;
                }

                // If there was(were) problem(s) with the request, check if it was caused by unauthorized access.
                // Suggest to provide credentials through a form if such a problem occurs.
                catch (WebException ex)
                {
                    // No response means a connection-level failure such as a timeout. Returning
                    // here skips storing the base URI, so BaseUri stays null and
                    // InvalidCredentials stays false.
                    if (ex.Response == null)
                    {
                        return; // Reason for error not connected to credentials.
                    }

                    webResponse = (HttpWebResponse)ex.Response;

                    if (webResponse.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        Controls.WmsCredentialsForm form = new Controls.WmsCredentialsForm();
                        if ((DialogResult.OK == form.ShowDialog(Novapoint.Instance.MainForm)))
                        {
                            // Rebuilds from scheme, host, port and path only, so the query string
                            // of the base URI is dropped. On the next pass the entered name and
                            // password travel as user info and are sent as Basic credentials.
                            Uri credentialsUri = new Uri(baseUri.ToString());
                            UriBuilder builder = new UriBuilder(credentialsUri.Scheme, credentialsUri.Host, credentialsUri.Port, credentialsUri.AbsolutePath);
                            builder.UserName = form.Username;
                            builder.Password = form.Password;

                            baseUri = new Uri(builder.ToString());
                            continue;
                        }
                    }
                    // Reached for every error response that does not lead to a retry: other HTTP
                    // status codes as well as a cancelled dialog.
                    InvalidCredentials = true;
                }

                break;
            }
            
            // Keeps any credentials added through the dialog so that callers reuse them.
            m_BaseUri = baseUri;
        }

        /// <summary>
        /// Makes it possible detect whether an authorization attempt has been made with no success.
        /// </summary>
        public bool InvalidCredentials { get; }

        /// <summary>
        /// Parses elements available at the first level under the XML Capabilities element in the Capabilities document of the WMTS service.
        /// </summary>
        /// <param name="element">root element of the Capabilities document</param>
        private void parseCapabilities(XmlElement element)
        {
            foreach (var item in element.ChildNodes)
            {
                if (item.GetType() == typeof(XmlElement))
                {
                    XmlElement itemElement = (XmlElement)item;
                    if (itemElement.Name == "Contents")
                    {
                        parseContents(itemElement);
                    }
                }
            }
        }

        /// <summary>
        /// Parses elements available at the second level (under the Contents element) in the Capabilities document of the WMTS service.
        /// </summary>
        /// <param name="element">Contents element of the Capabilities document</param>
        private void parseContents(XmlElement element)
        {
            foreach (var item in element.ChildNodes)
            {
                if (item.GetType() == typeof(XmlElement))
                {
                    XmlElement itemElement = (XmlElement)item;
                    if (itemElement.Name == "Layer")
                    {
                        Layers.Add(parseLayer(itemElement));
                    }
                    if (itemElement.Name == "TileMatrixSet")
                    {
                        MatrixSets.Add(parseMatrixSet(itemElement));
                    }
                }
            }
        }

        /// <summary>
        /// Parses information about one TileMatrixSet element in the Capabilities document of the WMTS service.
        /// </summary>
        /// <param name="childElement">TileMatrixSet element</param>
        /// <returns></returns>
        private MatrixSet parseMatrixSet(XmlElement childElement)
        {
            MatrixSet matrixSet = new MatrixSet();
            foreach (var item in childElement.ChildNodes)
            {
                if (item.GetType() == typeof(XmlElement))
                {
                    XmlElement itemElement = (XmlElement)item;
                    // Names are compared with the literal "ows:" prefix. Title and identifier
                    // elements count only when the document binds the OWS namespace to that
                    // prefix.
                    if (itemElement.Name == "ows:SupportedCRS")
                    {
                        matrixSet.SupportedCRS = itemElement.InnerText;
                    }
                    else if (itemElement.Name == "ows:Identifier")
                    {
                        matrixSet.Identifier = itemElement.InnerText;
                    }
                    else if (itemElement.Name == "TileMatrix")
                    {
                        matrixSet.TileMatrices.Add(parseTileMatrix(itemElement));
                    }
                }
            }
            return matrixSet;
        }

        /// <summary>
        /// Parses information about one TileMatrix element of a TileMatrixSet in the Capabilities document of the WMTS service.
        /// </summary>
        /// <param name="element">TileMatrix element</param>
        /// <returns></returns>
        private TileMatrix parseTileMatrix(XmlElement element)
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            string[] corner = element["TopLeftCorner"].InnerText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return new TileMatrix
            {
                Identifier = element["ows:Identifier"].InnerText,
                ScaleDenominator = double.Parse(element["ScaleDenominator"].InnerText, invariant),
                TopLeftX = double.Parse(corner[0], invariant),
                TopLeftY = double.Parse(corner[1], invariant),
                TileWidth = int.Parse(element["TileWidth"].InnerText, invariant),
                TileHeight = int.Parse(element["TileHeight"].InnerText, invariant)
            };
        }

        /// <summary>
        /// Parses information about one Layer element in the Capabilities document of the WMTS service.
        /// </summary>
        /// <param name="element">Layer element</param>
        /// <returns></returns>
        private Layer parseLayer(XmlElement element)
        {
            Layer layer = new Layer();
            foreach (var item in element.ChildNodes)
            {
                if (item.GetType() == typeof(XmlElement))
                {
                    XmlElement itemElement = (XmlElement)item;
                    if (itemElement.Name == "ows:Title")
                    {
                        layer.Title = itemElement.InnerText;
                    }
                    else if (itemElement.Name == "ows:Identifier")
                    {
                        layer.Identifier= itemElement.InnerText;
                        // The identifier stands in for a missing title. An ows:Title that appears
                        // later still overwrites it, so an explicit title wins whatever the
                        // element order.
                        if (String.IsNullOrEmpty(layer.Title))
                        {
                            layer.Title = layer.Identifier;
                        }
                    }
                    else if (itemElement.Name == "Style")
                    {
                        layer.Styles.Add(parseStyle(itemElement));
                    }
                    else if (itemElement.Name == "Format")
                    {
                        layer.Formats.Add(itemElement.InnerText);
                    }
                    else if (itemElement.Name == "TileMatrixSetLink")
                    {
                        // Only the TileMatrixSet identifiers of each link are kept; other content
                        // of the link is ignored.
                        foreach (var item2 in itemElement.ChildNodes)
                        {
                            if (item2.GetType() == typeof(XmlElement))
                            {
                                XmlElement item2Element = (XmlElement)item2;
                                if (item2Element.Name == "TileMatrixSet")
                                {
                                    layer.MatrixSets.Add(item2Element.InnerText);
                                }
                            }
                        }
                    }
                }
            }
            return layer;
        }

        /// <summary>
        /// Parses information about one Style element in the Capabilities document of the WMTS service.
        /// </summary>
        /// <param name="element">Style element</param>
        /// <returns></returns>
        private Style parseStyle(XmlElement element)
        {
            Style style = new Style();
            // Only the exact text "true" counts. "1", "True" or a missing attribute all give
            // false.
            style.IsDefault = (element.HasAttribute("isDefault") && element.GetAttribute("isDefault") == "true");
            foreach (var item in element.ChildNodes)
            {
                if (item.GetType() == typeof(XmlElement))
                {
                    XmlElement itemElement = (XmlElement)item;
                    if (itemElement.Name == "ows:Title")
                    {
                        style.Title = itemElement.InnerText;
                    }
                    else if (itemElement.Name == "ows:Identifier")
                    {
                        style.Identifier = itemElement.InnerText;
                        // Same title fallback as for layers.
                        if (String.IsNullOrEmpty(style.Title))
                        {
                            style.Title = style.Identifier;
                        }
                    }
                }
            }
            return style;
        }
        #endregion
    }
}
