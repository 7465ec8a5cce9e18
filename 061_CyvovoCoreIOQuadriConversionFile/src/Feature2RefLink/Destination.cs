using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler.Feature2RefLink
{
    /// <summary>
    /// One Destination child of a SrcAttributeType or SrcNameValue.
    /// </summary>
    public class Destination : XmlEntry
    {
        public Destination(XmlElement xmlNode) : base(xmlNode)
        {
        }
    }
}
