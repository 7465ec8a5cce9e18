// Stand-in for the engine's QuadriXML import fault (Cyvovo.Core.IO.Quadri.XmlImportException): thrown by the
// XmlImporter stand-in when a QuadriXML file can't be read.

namespace Cyvovo.Core.IO.Quadri
{
    using System;

    /// <summary>A QuadriXML file could not be imported.</summary>
    public class XmlImportException : Exception
    {
        public XmlImportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
