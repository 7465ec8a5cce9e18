using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// NetElement2 Feature class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.BaseTableEntry" />
    public class NetElement2Feature : BaseTableEntry
    {
        /// <summary>
        /// The tag
        /// </summary>
        public static string Tag = "NetElementToFeature";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="table"> The table. </param>
        /// <param name="xmlNode"> The XML node. </param>
        public NetElement2Feature(BaseTable table, XmlElement xmlNode) : base(table, xmlNode)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is ref link.
        /// Legacy: Whether to convert RefLink only
        /// </summary>
        public bool IsRefLink
        {
            get
            {
                // When isRefLink is absent it defaults to true.
                return XmlUtilities.getAttribute(Xml, "isRefLink", true);
            }
            set
            {
                Xml.SetAttribute("isRefLink", value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [2d metric calculation  is used].
        /// </summary>
        public bool IsUse2D
        {
            get
            {
                return XmlUtilities.getAttribute(Xml, "use2D", false);
            }
            set
            {
                Xml.SetAttribute("use2D", value.ToString());
            }
        }

        /// <summary>
        /// Conditions required for conversion
        /// </summary>
        public Condition[] Conditions
        {
            get
            {
                var conditions = Xml.SelectNodes("Condition");
                // Returns null, not an empty array, when there are no Condition children.
                if (conditions.Count == 0)
                    return null;

                List<NetElement2Feature.Condition> ret = new List<Condition>(conditions.Count);
                foreach (XmlElement node in conditions)
                {
                    ret.Add(new NetElement2Feature.Condition(node));
                }

                return ret.ToArray();
            }
        }

        /// <summary>
        /// Gets the destination feature type ids.
        /// </summary>
        public FeatureTypeIdCollection DestinationFeatureTypeIds
        {
            get
            {
                return new FeatureTypeIdCollection(Xml, "DestinationFeatureTypeId");
            }
        }

        /// <summary>
        /// Convert ref link attributes.
        /// </summary>
        public ConvertRefLinkAttribute[] ConvertRefLinkAttributes
        {
            get
            {
                XmlNodeList nl = Xml.SelectNodes("NetElementAttributeTo");
                // Returns null when there are no NetElementAttributeTo children.
                if (nl.Count == 0)
                    return null;

                List<ConvertRefLinkAttribute> ret = new List<ConvertRefLinkAttribute>(nl.Count);
                foreach (XmlElement node in nl)
                    ret.Add(new ConvertRefLinkAttribute(node));

                return ret.ToArray();
            }
        }

        /// <summary>
        /// Gets the destination feature attribute type ids.
        /// </summary>
        public FeatureAttributeTypeIdCollection DestinationFeatureAttributeTypeIds
        {
            get
            {
                return new FeatureAttributeTypeIdCollection(new DefaultAtributeValue(null), Xml);
            }
        }

        /// <summary>
        /// RefLink attribute
        /// </summary>
        /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.XmlEntry" />
        public class RefLinkAttribute : XmlEntry
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="xmlNode"> The XML node. </param>
            public RefLinkAttribute(XmlElement xmlNode) : base(xmlNode)
            {
            }

            /// <summary>
            /// Value type
            /// </summary>
            public DestinationValueType ValueType
            {
                get
                {
                    // Values outside the enum range fall back to attribute.
                    return (DestinationValueType)XmlUtilities.getAttributeAsEnumWithRange(Xml, "valueType", typeof(DestinationValueType),
                        DestinationValueType.attribute);
                }
                set
                {
                    Xml.SetAttribute("valueType", value.ToString());
                }
            }

            /// <summary>
            /// Format string
            /// </summary>
            public string Format
            {
                get
                {
                    return XmlUtilities.getAttribute(Xml, "format", string.Empty);
                }
                set
                {
                    Xml.SetAttribute("format", value);
                }
            }
        }

        /// <summary>
        /// Condition class
        /// </summary>
        /// <seealso cref="NetElement2Feature.RefLinkAttribute" />
        public class Condition : NetElement2Feature.RefLinkAttribute
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="xmlNode"> The XML node. </param>
            public Condition(XmlElement xmlNode) : base(xmlNode)
            {
            }

            /// <summary>
            /// Value to check
            /// </summary>
            public string Value
            {
                get
                {
                    return Xml.InnerText;
                }
                set
                {
                    Xml.InnerText = value;
                }
            }
        }

        /// <summary>
        /// ConvertRefLinkAttribute class
        /// </summary>
        /// <seealso cref="NetElement2Feature.RefLinkAttribute" />
        public class ConvertRefLinkAttribute : NetElement2Feature.RefLinkAttribute
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="xmlNode"> The XML node. </param>
            public ConvertRefLinkAttribute(XmlElement xmlNode) : base(xmlNode)
            {
            }

            /// <summary>
            /// Has destination feature attribute type id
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
                    // Only null is acted on: it removes the element. Non-null values are ignored,
                    // because the getter edits the live child.
                    if (value == null)
                    {
                        XmlNode child = Xml.SelectSingleNode("DestinationFeatureAttributeTypeId");
                        if (child != null)
                            Xml.RemoveChild(child);
                    }
                }
            }
        }
    }

    /// <summary>
    /// NetElement2FeatureTable class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.BaseTable" />
    public class NetElement2FeatureTable : BaseTable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        public NetElement2FeatureTable(XmlElement xmlNode) : base(xmlNode)
        {
            XmlNodeList nodes = xmlNode.SelectNodes(NetElement2Feature.Tag);
            foreach (XmlNode childNode in nodes)
            {
                m_tableEntries.Add(new NetElement2Feature(this, (XmlElement)childNode));
            }
        }

        /// <summary>
        /// Create an entry
        /// </summary>
        /// <returns> new empty entry </returns>
        public override IBaseTableEntry createEntry()
        {
            XmlElement xmlNode = Xml.OwnerDocument.CreateElement(NetElement2Feature.Tag);
            // Unlike the other tables, the element is attached before the wrapper is built, but
            // the list order still follows the XML order.
            Xml.AppendChild(xmlNode);
            NetElement2Feature entry = new NetElement2Feature(this, xmlNode);
            m_tableEntries.Add(entry);
            return entry;
        }
    }
}
