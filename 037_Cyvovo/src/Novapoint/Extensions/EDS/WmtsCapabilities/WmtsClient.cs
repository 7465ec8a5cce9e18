using System;

namespace Cyvovo.Novapoint.Extensions.EDS.WmtsCapabilities
{
    /// <summary>
    /// Client used to provide support for accessing remote content which is provided through the OGC WMTS standard.
    /// </summary>
    internal class WmtsClient
    {
        private Uri m_Uri;
        private Capabilities m_Capabilities;

        internal WmtsClient(Uri baseUri)
        {
            m_Uri = baseUri;
        }

        #region properties
        /// <summary>
        /// Gets the base URI.
        /// </summary>
        internal Uri BaseUri
        {
            get
            {
                return m_Uri;
            }
        }

        /// <summary>
        /// Gets the capabilities containing information about the remote content which is provided by the service.
        /// </summary>
        internal Capabilities Capabilities
        {
            get
            {
                // Built once on first access. A failed load is cached as well, so later reads do
                // not retry.
                if (m_Capabilities == null)
                {
                    if (null == BaseUri)
                    {
                        return null;
                    }
                    m_Capabilities = new Capabilities(BaseUri);
                    // Adopts the URI the capabilities ended with. It may carry credentials entered
                    // by the user, or be null when no connection was made.
                    m_Uri = m_Capabilities.BaseUri;
                }
                return m_Capabilities;
            }
        }
        #endregion
    }
}
