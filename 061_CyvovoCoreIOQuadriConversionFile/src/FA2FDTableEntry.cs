/*
 * Table entry for feature-to-feature mapping with default values. On top of the F2FTableEntry data
 * it adds an optional destination shape attribute value child and a copy-attribute flag.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    using System.Xml;

    public class FA2FDTableEntry : F2FTableEntry
    {
        public FA2FDTableEntry(BaseTable table, System.Xml.XmlElement xmlNode)
            : base(table, xmlNode)
        {
        }
        public bool HasDestinationShapeAttributeValue
        {
            get
            {
                return this.hasChild("DestinationShapeAttributeValue");
            }
        }
        public NameValue DestinationShapeAttributeValue
        {
            get
            {
                // Returns null when the child is absent, so callers can skip
                // HasDestinationShapeAttributeValue.
                XmlNode node = Xml.SelectSingleNode("DestinationShapeAttributeValue");
                if (node == null)
                    return null;
                return new NameValue((XmlElement)node);
            }
            set
            {
                // Null removes the DestinationShapeAttributeValue child.
                if (value == null)
                {
                    System.Xml.XmlNode node = Xml.SelectSingleNode("DestinationShapeAttributeValue");
                    if (node != null)
                        Xml.RemoveChild(node);
                }
            }
        }
        public bool IsCopyAttributes
        {
            get
            {
                // True only when copyAttribute equals "true" ignoring case; missing reads as
                // false, and the setter's "True" reads back as true.
                return string.Compare(Xml.GetAttribute("copyAttribute"), "true", true) == 0;
            }
            set
            {
                Xml.SetAttribute("copyAttribute", value.ToString());
            }
        }
    }
}
