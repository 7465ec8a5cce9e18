using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// LA2LATableEntry
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.BaseTableEntry" />
    public class LA2LATableEntry : BaseTableEntry
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="table"> The table. </param>
        /// <param name="xmlNode"> The XML node. </param>
        public LA2LATableEntry(BaseTable table, XmlElement xmlNode) : base(table, xmlNode)
        {
        }

        /// <summary>
        /// Has source feature type id
        /// </summary>
        public bool HasSourceFeatureTypeId
        {
            get
            {
                return hasChild("SourceFeatureTypeId");
            }
        }

        /// <summary>
        /// Gets or sets the source feature type identifier.
        /// </summary>
        public int SourceFeatureTypeId
        {
            get
            {
                XmlNode child = Xml.SelectSingleNode("SourceFeatureTypeId");
                if (child != null)
                    return int.Parse(child.InnerText);
                else
                    return 0;
            }
            set
            {
                // Unlike the FA2FA entry, setting 0 here writes "0" and keeps the element.
                getChild("SourceFeatureTypeId").InnerText = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the source locational attribute type identifier.
        /// </summary>
        public int SourceLocationalAttributeTypeId
        {
            get
            {
                // Reading creates the SourceLocationalAttributeTypeId element if it is missing. A
                // missing typeID gives 0, and non-numeric text throws.
                string ret = getChild("SourceLocationalAttributeTypeId").GetAttribute("typeID");
                if (ret == string.Empty)
                    return 0;
                else
                    return int.Parse(ret);
            }
            set
            {
                getChild("SourceLocationalAttributeTypeId").SetAttribute("typeID", value.ToString());
            }
        }

        /// <summary>
        /// Has destination feature type id
        /// </summary>
        public bool HasDestinationFeatureTypeId
        {
            get
            {
                return hasChild("DestinationFeatureTypeId");
            }
        }

        /// <summary>
        /// Gets or sets the destination feature type identifier.
        /// </summary>
        public int DestinationFeatureTypeId
        {
            get
            {
                XmlNode child = Xml.SelectSingleNode("DestinationFeatureTypeId");
                if (child != null)
                    return int.Parse(child.InnerText);
                else
                    return 0;
            }
            set
            {
                // Setting 0 writes "0" instead of removing the element.
                getChild("DestinationFeatureTypeId").InnerText = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the destination locational attribute type identifier.
        /// </summary>
        public int DestinationLocationalAttributeTypeId
        {
            get
            {
                // Reading creates the destination element when it is missing; an empty typeID
                // reads as 0.
                string ret = getChild("DestinationLocationalAttributeTypeId").GetAttribute("typeID");
                if (ret == string.Empty)
                    return 0;
                else
                    return int.Parse(ret);
            }
            set
            {
                getChild("DestinationLocationalAttributeTypeId").SetAttribute("typeID", value.ToString());
            }
        }
    }

    /// <summary>
    /// LocationalAttribute2LocationalAttributeTable class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.BaseTable" />
    public class LocationalAttribute2LocationalAttributeTable : BaseTable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        public LocationalAttribute2LocationalAttributeTable(XmlElement xmlNode) : base(xmlNode)
        {
            XmlNodeList nodes = xmlNode.SelectNodes("LA2LATableEntry");
            foreach (XmlNode childNode in nodes)
            {
                m_tableEntries.Add(new LA2LATableEntry(this, (XmlElement)childNode));
            }
        }

        /// <summary>
        /// Create entry.
        /// </summary>
        /// <returns> new empty entry </returns>
        public override IBaseTableEntry createEntry()
        {
            LA2LATableEntry entry;
            XmlElement node = Xml.OwnerDocument.CreateElement("LA2LATableEntry");
            entry = new LA2LATableEntry(this, node);
            m_tableEntries.Add(entry);
            Xml.AppendChild(node);
            return entry;
        }

        /// <summary>
        /// When <c>true</c> try to convert as specified in mapping table, otherwise only convert the attributes specified in the mapping table
        /// </summary>
        public bool TryToConvert
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "tryToConvert", false);
            }
            set
            {
                // Written in lower case to match the form the reader expects.
                Xml.SetAttribute("tryToConvert", value ? "true" : "false");
            }
        }
    }
}
