using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// Link class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.XmlEntry" />
    public class Link : XmlEntry
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Link(XmlElement xmlNode) : base(xmlNode)
        {
        }

        /// <summary>
        /// Feature type id of link.
        /// </summary>
        public int FromFeatureTypeId
        {
            get
            {
                // The attribute must be present and numeric; a missing attribute or bad text
                // throws here, there is no default.
                return int.Parse(Xml.Attributes["fromFeatureTypeId"].Value);
            }
            set
            {
                Xml.SetAttribute("fromFeatureTypeId", value.ToString());
            }
        }

        /// <summary>
        /// To Feature type identifier
        /// </summary>
        public int ToFeatureTypeId
        {
            get
            {
                // Same rule: a missing or non-numeric toFeatureTypeId throws here.
                return int.Parse(Xml.Attributes["toFeatureTypeId"].Value);
            }
            set
            {
                Xml.SetAttribute("toFeatureTypeId", value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the association attribute type identifier.
        /// </summary>
        public int AssociationAttributeTypeId
        {
            get
            {
                // A missing associationAttributeTypeId throws, because there is no default value.
                return int.Parse(Xml.Attributes["associationAttributeTypeId"].Value);
            }
            set
            {
                Xml.SetAttribute("associationAttributeTypeId", value.ToString());
            }
        }
    }
}
