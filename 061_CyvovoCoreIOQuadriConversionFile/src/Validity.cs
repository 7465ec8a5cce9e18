/*
 * Declares a delegate that tests an XmlElement and returns true or false.
 */
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    internal delegate bool Validity(XmlElement xmlMode);
}
