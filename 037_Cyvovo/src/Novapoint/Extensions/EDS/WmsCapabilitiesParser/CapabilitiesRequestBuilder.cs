namespace Cyvovo.Novapoint.Extensions.EDS.WmsCapabilitiesParser
{
    using System;
    using Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser;

    /// <summary>
    /// Adds specific parameters for the Capabilities request type to the generic <see cref="RequestBuilder"/> class.
    /// </summary>
    public class CapabilitiesRequestBuilder : RequestBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CapabilitiesRequestBuilder"/> class.
        /// </summary>
        public CapabilitiesRequestBuilder() => this.initializeParams();

        /// <summary>
        /// Initializes a new instance of the <see cref="CapabilitiesRequestBuilder"/> class.
        /// </summary>
        /// <param name="uri">A well formed URI for a Web Map Service.</param>
        public CapabilitiesRequestBuilder(Uri uri) : base(uri) => this.initializeParams();

        /// <summary>
        /// Initializes a new instance of the <see cref="CapabilitiesRequestBuilder"/> class.
        /// </summary>
        /// <param name="uri">A well formed URI for a Web Map Service.</param>
        /// <param name="alternativeVersion">Sets the requested WMS version to 1.3.0 instead of 1.1.1. This is useful if the default version fails.</param>
        public CapabilitiesRequestBuilder(Uri uri, bool alternativeVersion) : base(uri)
        {
            this.initializeParams();
            if (alternativeVersion)
            {
                this.SetAlternativeVersion();
            }
        }

        /// <summary>
        /// Sets the VERSION param to the alternative spec version. The params must be initialized first.
        /// </summary>
        private void SetAlternativeVersion()
        {
            // Only an existing VERSION entry is changed; without one, no version is added and the
            // request goes out without it.
            if (this.queryParameters.ContainsKey("VERSION"))
            {
                // Any value other than the two known versions is left as it is.
                string specVersion = this.queryParameters["VERSION"].ToString();
                if (specVersion == "1.1.1")
                {
                    this.SetParam("VERSION", "1.3.0");
                }
                else if (specVersion == "1.3.0")
                {
                    // This makes the method a toggle rather than a fixed switch to 1.3.0: if
                    // VERSION already holds 1.3.0, the alternative is 1.1.1, and calling it twice
                    // restores the first value.
                    this.SetParam("VERSION", "1.1.1");
                }
            }
        }

        /// <summary>
        /// Sets the REQUEST param.
        /// </summary>
        private void initializeParams() => this.queryParameters["REQUEST"] = "GetCapabilities";
    }
}
