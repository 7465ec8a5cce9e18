/*
 * Exposes the XmlElement that an object reads its data from and writes it to.
 */
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    public interface IXmlEntry
    {
        XmlElement Xml { get; }
    }
}
