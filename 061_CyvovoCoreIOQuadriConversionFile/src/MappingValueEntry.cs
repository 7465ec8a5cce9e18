using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// MappingValueEntry class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.XmlEntry" />
    public class MappingValueEntry : XmlEntry
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        public MappingValueEntry(XmlElement xmlNode) : base(xmlNode)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlParentNode"> The XML parent node. </param>
        /// <param name="srcVal"> The source value. </param>
        /// <param name="desVal"> The destination value. </param>
        public MappingValueEntry(XmlElement xmlParentNode, string srcVal, string desVal) :
            base(xmlParentNode.OwnerDocument.CreateElement("MappValueEntry"))
        {
            // The new element is appended to the parent before its attributes are set, so it is
            // attached as soon as it is built.
            xmlParentNode.AppendChild(Xml);
            Xml.SetAttribute("src", srcVal);
            Xml.SetAttribute("des", desVal);
        }

        /// <summary>
        /// Gets or sets the source value.
        /// </summary>
        public string SourceValue
        {
            get
            {
                return Xml.GetAttribute("src");
            }
            set
            {
                Xml.SetAttribute("src", value);
            }
        }

        /// <summary>
        /// Gets or sets the destination value.
        /// </summary>
        public string DestinationValue
        {
            get
            {
                return Xml.GetAttribute("des");
            }
            set
            {
                Xml.SetAttribute("des", value);
            }
        }
    }
}
