namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    /// <summary>
    /// Builds the URI of a Web Map Service request: the service address with the request's
    /// query parameters (SERVICE and VERSION to begin with) added to the query it already has.
    /// </summary>
    public class RequestBuilder
    {
        #region === PROTECTED fields ===
        /// <summary>
        /// The request's parameters by name; a parameter of the service address of the same name
        /// gives way to them.
        /// </summary>
        protected Dictionary<string, string> queryParameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        #endregion

        #region === PRIVATE fields ===
        Uri baseUri;
        #endregion

        #region === PUBLIC RequestBuilder ===
        public RequestBuilder()
        {
            queryParameters["SERVICE"] = "WMS";
            queryParameters["VERSION"] = "1.1.1";
        }

        /// <param name="uri">A well formed URI for a Web Map Service.</param>
        public RequestBuilder(Uri uri)
            : this()
        {
            baseUri = uri;
        }
        #endregion

        #region === PUBLIC properties ===
        /// <summary>
        /// Gets the full request URI.
        /// </summary>
        public Uri Uri
        {
            get
            {
                var builder = new UriBuilder(baseUri);
                // The address's own parameters are kept as written, but those this request sets. Not read through
                // System.Web's HttpUtility: under Mono that puts the web configuration in place of the program's.
                var parts = builder.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(p => !queryParameters.ContainsKey(Uri.UnescapeDataString(p.Split('=')[0])))
                    .Concat(queryParameters.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
                builder.Query = string.Join("&", parts);
                return builder.Uri;
            }
        }
        #endregion

        #region === PUBLIC methods ===
        /// <summary>
        /// Sets (or replaces) a query parameter of the request.
        /// </summary>
        public void SetParam(string name, string value)
        {
            queryParameters[name] = value;
        }

        public override string ToString()
        {
            return Uri.ToString();
        }
        #endregion
    }
}
