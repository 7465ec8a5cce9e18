namespace Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser
{
    using System;

    /// <summary>
    /// Adds the GetMap request type to the generic <see cref="RequestBuilder"/> class.
    /// </summary>
    public class MapRequestBuilder : RequestBuilder
    {
        #region === PUBLIC MapRequestBuilder ===
        /// <param name="uri">The GetMap address the server's capabilities name.</param>
        public MapRequestBuilder(Uri uri)
            : base(uri)
        {
            queryParameters["REQUEST"] = "GetMap";
        }
        #endregion
    }
}
