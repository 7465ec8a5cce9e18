/*
 * Resolves DTD references against a fixed local folder, which must exist when the resolver is
 * built, and passes every other URI to the standard URL resolver.
 */
using System;
using System.IO;
using System.Xml;

namespace Cyvovo.Core.Configuration
{
    public class XmlResolver : XmlUrlResolver
    {
        private readonly string m_DtdPath;

        #region .Ctor

        public XmlResolver(string dtdPath)
            : base()
        {
            if (dtdPath == null)
            {
                throw new ArgumentNullException("dtdPath");
            }

            if (!Directory.Exists(dtdPath))
            {
                throw new ArgumentException("DTD directory not found", "dtdPath");
            }

            m_DtdPath = dtdPath;
        }

        #endregion

        #region Public Methods

        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            if (String.Equals(Path.GetExtension(relativeUri), ".dtd", StringComparison.OrdinalIgnoreCase))
            {
                // The trailing slash makes m_DtdPath a directory base, so the file name is
                // appended to it rather than replacing its last segment.
                baseUri = new Uri(m_DtdPath + "/");
                // Only the file name is kept, so 'schemas/app.DTD' resolves to app.DTD directly
                // inside m_DtdPath.
                relativeUri = Path.GetFileName(relativeUri) ?? String.Empty;
            }

            var uri = base.ResolveUri(baseUri, relativeUri);

            return uri;
        }

        #endregion
    }
}
