using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// FA2FATableEntry class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.BaseTableEntry" />
    public class FA2FATableEntry : BaseTableEntry
    {
        /// <summary>
        /// The destination type
        /// </summary>
        DestinationValueType m_desType;

        /// <summary>
        /// The source type
        /// </summary>
        SourceValueType m_srcType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="table"> The table </param>
        /// <param name="xmlNode"> The xml node </param>
        public FA2FATableEntry(BaseTable table, XmlElement xmlNode) : base(table, xmlNode)
        {
            // Both types start as unknown and are read lazily from the XML on first access, then
            // cached.
            m_desType = DestinationValueType.unknown;
            m_srcType = SourceValueType.unknown;
        }

        /// <summary>
        /// Has source type
        /// </summary>
        public bool HasSourceFeatureTypeId
        {
            get
            {
                return hasChild("SourceFeatureTypeId");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // An entry without a source attribute is never valid, whatever its destination.
                if (!HasSourceFeatureAttributeTypeId)
                    return false;
                switch (DestinationType)
                {
                    // An attribute or unknown destination needs one actual target: a destination
                    // attribute id, a plugin, a common key value or a list-of-struct mapping. Any
                    // other destination type is valid on its source alone.
                    case DestinationValueType.unknown:
                    case DestinationValueType.attribute:
                        return HasDestinationFeatureAttributeTypeId || HasPlugin || HasCommonKeyValue || HasListOfStructConvertEntry;
                }
                return true;
            }
        }

        /// <summary>
        /// Get/Set the format string to use in convertion.
        /// </summary>
        public string Format
        {
            get
            {
                return Xml.GetAttribute("format");
            }
            set
            {
                Xml.SetAttribute("format", value);
            }
        }

        /// <summary>
        /// Get/Set source value type
        /// </summary>
        public SourceValueType SourceType
        {
            // The cached value is reused while it is not unknown, so editing the sourceType
            // attribute directly after the first read is not seen here.
            get
            {
                // HACK: check for the type from string to avoid exception dispaying message box
                if (m_srcType == SourceValueType.unknown)
                    m_srcType = (SourceValueType)XmlUtilities.getAttributeAsEnumWithRange(Xml, "sourceType", typeof(SourceValueType), SourceValueType.attribute);
                return m_srcType;
            }
            set
            {
                // Setting unknown removes the attribute rather than writing "unknown", so a later
                // read falls back to the attribute default.
                if (value == SourceValueType.unknown)
                    Xml.RemoveAttribute("sourceType");
                else
                {
                    // Values strictly between userFieldCode and progessiveStream are written as
                    // "fieldCode" plus their offset from fieldCode. For example, a value three
                    // places after fieldCode is written as "fieldCode3" instead of its enum name.
                    if (value > SourceValueType.userFieldCode && value < SourceValueType.progessiveStream)
                    {
                        // Special hack for backward compatibility
                        int nIndex = value - SourceValueType.fieldCode;
                        Xml.SetAttribute("sourceType", string.Format("fieldCode{0}", nIndex));
                    }
                    else
                        Xml.SetAttribute("sourceType", value.ToString());
                }

                // The cache is updated after the XML so both always hold the same value.
                m_srcType = value;
            }
        }

        /// <summary>
        /// If the invert association flag is set.
        /// </summary>
        public bool InvertAssociation
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "invertAssociation", false);
            }
            set
            {
                Xml.SetAttribute("invertAssociation", value.ToString());
            }
        }

        /// <summary>
        /// Id of valid attribute type.
        /// </summary>
        public int ValidLaneValueAttrTypeId
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "validLaneValueAttrTypeId", 0);
            }
            set
            {
                Xml.SetAttribute("validLaneValueAttrTypeId", value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the type of the destination.
        /// </summary>
        public DestinationValueType DestinationType
        {
            get
            {
                // An older isFeatureName attribute wins over destinationType when both are
                // present, and it maps only to featureName or attribute.
                if (m_desType == DestinationValueType.unknown)
                {
                    if (Xml.HasAttribute("isFeatureName"))
                    {
                        if (IsFeatureName)
                            m_desType = DestinationValueType.featureName;
                        else
                            m_desType = DestinationValueType.attribute;
                    }
                    else
                    {
                        m_desType = (DestinationValueType)XmlUtilities.getAttribute(Xml, "destinationType", typeof(DestinationValueType),
                            DestinationValueType.attribute);
                    }
                }

                return m_desType;
            }
            set
            {
                // Unknown is ignored, leaving both the cache and the XML unchanged.
                if (value == DestinationValueType.unknown)
                    return;
                m_desType = value;

                Xml.SetAttribute("destinationType", value.ToString());
                // isFeatureName is removed so the getter reads destinationType from now on and
                // does not fall back to the older flag.
                Xml.RemoveAttribute("isFeatureName");   // for backward compatibility
            }
        }

        /// <summary>
        /// Is feature attribute type feature name?
        /// </summary>
        public bool IsFeatureName
        {
            get
            {
                // The check ignores case, so "True" and "TRUE" also count as true.
                return string.Compare(Xml.GetAttribute("isFeatureName"), "true", true) == 0;
            }
            set
            {
                Xml.SetAttribute("isFeatureName", value.ToString().ToLower());
            }
        }

        /// <summary>
        /// Gets or sets the source feature type identifier.
        /// </summary>
        public int SourceFeatureTypeId
        {
            get
            {
                // A missing element reads as 0; text that is present but not numeric throws on
                // parse.
                XmlNode child = Xml.SelectSingleNode("SourceFeatureTypeId");
                if (child != null)
                    return int.Parse(child.InnerText);
                else
                    return 0;
            }
            set
            {
                XmlElement child = (XmlElement)Xml.SelectSingleNode("SourceFeatureTypeId");
                if (child != null)
                {
                    // Setting 0 deletes the element, so 0 and "absent" are the same state and
                    // HasSourceFeatureTypeId becomes false.
                    if (value == 0)
                    {
                        Xml.RemoveChild(child);
                        return;
                    }
                }
                else
                {
                    // Setting 0 when there is no element creates nothing.
                    if (value == 0)
                        return;
                    child = Xml.OwnerDocument.CreateElement("SourceFeatureTypeId");
                    Xml.AppendChild(child);
                }

                // By this point the element exists, either found or just appended.
                XmlNode node = getChild("SourceFeatureTypeId");
                node.InnerText = value.ToString();
            }
        }

        /// <summary>
        /// Has source feature attribute type id
        /// </summary>
        public bool HasSourceFeatureAttributeTypeId
        {
            get
            {
                return hasChild("SourceFeatureAttributeTypeId");
            }
        }

        /// <summary>
        /// Gets or sets the source feature attribute type identifier.
        /// </summary>
        public SourceFeatureAttributeTypeId SourceFeatureAttributeTypeId
        {
            get
            {
                return new SourceFeatureAttributeTypeId(getChild("SourceFeatureAttributeTypeId"));
            }
            set
            {
                // Only null is acted on: it removes the element. A non-null value is ignored,
                // because the getter already wraps and creates the live child.
                if (value == null)
                {
                    XmlNode child = Xml.SelectSingleNode("SourceFeatureAttributeTypeId");
                    if (child != null)
                        Xml.RemoveChild(child);
                }
            }
        }

        /// <summary>
        /// Has destination attribute type id
        /// </summary>
        public bool HasDestinationFeatureAttributeTypeId
        {
            get
            {
                return hasChild("DestinationFeatureAttributeTypeId");
            }
        }

        /// <summary>
        /// Gets or sets the destination feature attribute type identifier.
        /// </summary>
        public DestinationFeatureAttributeTypeId DestinationFeatureAttributeTypeId
        {
            get
            {
                return new DestinationFeatureAttributeTypeId(getChild("DestinationFeatureAttributeTypeId"));
            }
            set
            {
                if (value == null)
                {
                    XmlNode child = Xml.SelectSingleNode("DestinationFeatureAttributeTypeId");
                    if (child != null)
                        Xml.RemoveChild(child);
                }
                else
                {
                    // A destination attribute, a plugin and a spatial attribute exclude each
                    // other: setting any non-null value here clears the other two.
                    XmlNode child = Xml.SelectSingleNode("Plugin");
                    if (child != null)
                        Xml.RemoveChild(child);

                    // Clearing through the property setter with 0 only removes the element and
                    // stops early, so it does not loop back into this setter.
                    DestinationSpatialAttributeTypeId = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets the reference link part attribute type identifier.
        /// </summary>
        public int RefLinkPartAttrTypeId
        {
            get
            {
                // Reading does not create the element. Missing, blank or non-numeric text all give
                // 0 instead of throwing.
                XmlElement child = XmlUtilities.getChildWithoutCreated(Xml, "RefLinkPartAttrTypeId");
                if (child == null)
                    return 0;
                string strVal = child.InnerText;
                if (string.IsNullOrWhiteSpace(strVal))
                    return 0;
                int nRet;
                if (int.TryParse(strVal, out nRet))
                    return nRet;
                return 0;
            }
            set
            {
                // Unlike the other ids, setting this one always writes the value, so 0 is stored
                // as "0" and not removed.
                XmlElement child = getChild("RefLinkPartAttrTypeId");
                child.InnerText = value.ToString();
            }
        }

        /// <summary>
        /// Has plugin
        /// </summary>
        public bool HasPlugin
        {
            get
            {
                return hasChild("Plugin");
            }
        }

        /// <summary>
        /// Plugin name
        /// </summary>
        public string Plugin
        {
            get
            {
                XmlNode pluginNode = Xml.SelectSingleNode("Plugin");
                if (pluginNode == null)
                    return string.Empty;

                return pluginNode.InnerText;
            }
            set
            {
                // An empty or whitespace name removes the plugin element.
                if (string.IsNullOrWhiteSpace(value))
                {
                    XmlNode child = Xml.SelectSingleNode("Plugin");
                    if (child != null)
                        Xml.RemoveChild(child);
                }
                else
                {
                    // Setting a plugin clears the destination attribute id and the spatial
                    // attribute id, keeping the three targets exclusive. The spatial setter with 0
                    // returns before it would clear the plugin again.
                    XmlElement child = getChild("Plugin");
                    child.InnerText = value;
                    // remove destination attribute type id
                    DestinationFeatureAttributeTypeId = null;
                    // remove destination spatial attribute type id
                    DestinationSpatialAttributeTypeId = 0;
                }
            }
        }

        /// <summary>
        /// Has destination feature type identifier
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
                XmlNode node = Xml.SelectSingleNode("DestinationFeatureTypeId");
                if (node != null)
                    return int.Parse(node.InnerText);
                else
                    return 0;
            }
            set
            {
                XmlElement node = (XmlElement)Xml.SelectSingleNode("DestinationFeatureTypeId");
                // Same rule as the source id: 0 removes the element, and the element is created
                // only for a non-zero value.
                if (node != null)
                {
                    if (value == 0)
                    {
                        Xml.RemoveChild(node);
                        return;
                    }
                }
                else
                {
                    if (value == 0)
                        return;
                    node = Xml.OwnerDocument.CreateElement("DestinationFeatureTypeId");
                    Xml.AppendChild(node);
                }

                XmlNode destinationNode = getChild("DestinationFeatureTypeId");
                destinationNode.InnerText = value.ToString();
            }
        }

        /// <summary>
        /// Has mapping value table
        /// </summary>
        public bool HasMappingValueTable
        {
            get
            {
                return hasChild("MappingValues");
            }
        }

        /// <summary>
        /// Gets the mapping value table.
        /// </summary>
        public MappingValueTable MappingValueTable
        {
            get
            {
                // The getter creates an empty MappingValues element if none exists, so
                // HasMappingValueTable becomes true after any read.
                return new MappingValueTable(getChild("MappingValues"));
            }
        }

        /// <summary>
        /// Has destination spatial attribute type id
        /// </summary>
        public bool HasDestinationSpatialAttributeTypeId
        {
            get
            {
                return hasChild("DestinationSpatialAttributeTypeId");
            }
        }

        /// <summary>
        /// Gets or sets the destination spatial attribute type identifier.
        /// </summary>
        public int DestinationSpatialAttributeTypeId
        {
            get
            {
                XmlNode node = Xml.SelectSingleNode("DestinationSpatialAttributeTypeId");
                if (node != null)
                    return int.Parse(node.InnerText);
                else
                    return 0;
            }
            set
            {
                XmlElement node = (XmlElement)Xml.SelectSingleNode("DestinationSpatialAttributeTypeId");
                // 0 removes the element and returns before the clean-up below, so clearing a
                // spatial id leaves the plugin and attribute id untouched.
                if (node != null)
                {
                    if (value == 0)
                    {
                        Xml.RemoveChild(node);
                        return;
                    }
                }
                else
                {
                    if (value == 0)
                        return;
                    node = Xml.OwnerDocument.CreateElement("DestinationSpatialAttributeTypeId");
                    Xml.AppendChild(node);
                }

                // A non-zero spatial id clears the destination attribute id and the plugin. The
                // plugin setter with null only removes its element, so this does not recurse.
                XmlNode sattrNode = getChild("DestinationSpatialAttributeTypeId");
                sattrNode.InnerText = value.ToString();

                // remove destination attribute type id
                DestinationFeatureAttributeTypeId = null;
                // remove plugin
                Plugin = null;
            }
        }

        /// <summary>
        /// Has common key value
        /// </summary>
        public bool HasCommonKeyValue
        {
            get
            {
                return hasChild("CommonKeyValue");
            }
        }

        /// <summary>
        /// Gets the common key value.
        /// </summary>
        public CommonKeyValue CommonKeyValue
        {
            get
            {
                return new CommonKeyValue(getChild("CommonKeyValue"));
            }
        }

        /// <summary>
        /// Removes the commond key value.
        /// </summary>
        public void RemoveCommondKeyValue()
        {
            removeChildren("CommonKeyValue");
        }

        /// <summary>
        /// Has list of struct convert entry
        /// </summary>
        public bool HasListOfStructConvertEntry
        {
            get
            {
                return hasChild("ListOfStruct");
            }
        }

        /// <summary>
        /// Gets the list of struct convert entry.
        /// </summary>
        public ListOfStructConvertEntry GetListOfStructConvertEntry()
        {
            // Unlike the create method, this does not add a ListOfStruct element; check
            // HasListOfStructConvertEntry first.
            return new ListOfStructConvertEntry(getChildWithoutCreated("ListOfStruct"));
        }

        /// <summary>
        /// Creates the list of struct convert entry.
        /// </summary>
        public ListOfStructConvertEntry CreateListOfStructConvertEntry()
        {
            // This returns the existing ListOfStruct element if there is one, otherwise it adds
            // one.
            return new ListOfStructConvertEntry(getChild("ListOfStruct"));
        }

        /// <summary>
        /// Removes the list of struct convert entry.
        /// </summary>
        public void RemoveListOfStructConvertEntry()
        {
            removeChildren("ListOfStruct");
        }
    }

    /// <summary>
    /// FeatureAttribute2FeatureAttributeTable class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.BaseTable" />
    public class FeatureAttribute2FeatureAttributeTable : BaseTable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        public FeatureAttribute2FeatureAttributeTable(XmlElement xmlNode) : base(xmlNode)
        {
            // Only direct FA2FATableEntry children become entries; other children stay in the XML
            // but are not listed.
            XmlNodeList nodes = xmlNode.SelectNodes("FA2FATableEntry");
            foreach (XmlNode childNode in nodes)
            {
                m_tableEntries.Add(new FA2FATableEntry(this, (XmlElement)childNode));
            }
        }

        /// <summary>
        /// Create entry
        /// </summary>
        /// <returns>new empty entry</returns>
        public override IBaseTableEntry createEntry()
        {
            FA2FATableEntry entry;
            XmlElement node = Xml.OwnerDocument.CreateElement("FA2FATableEntry");
            entry = new FA2FATableEntry(this, node);
            m_tableEntries.Add(entry);
            Xml.AppendChild(node);
            return entry;
        }
    }
}
