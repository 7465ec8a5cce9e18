using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// ShapeAttribute2Attribute class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.XmlEntry" />
    public class ShapeAttribute2Attribute : XmlEntry
    {
        /// <summary>
        /// The shape type
        /// </summary>
        DestinationValueType m_shapeType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        internal ShapeAttribute2Attribute(XmlElement xmlNode) : base(xmlNode)
        {
            // The shape type is read lazily from the XML on first access.
            m_shapeType = DestinationValueType.unknown;
        }

        /// <summary>
        /// internal Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        /// <param name="shapeType"> The shape type. </param>
        internal ShapeAttribute2Attribute(XmlElement xmlNode, DestinationValueType shapeType) : base(xmlNode)
        {
            // This goes through the setter, so a non-shape type is ignored and the cache keeps its
            // default of unknown until it is read from the XML.
            ShapeType = shapeType;
        }

        /// <summary>
        /// Gets or sets the type of the shape.
        /// </summary>
        public DestinationValueType ShapeType
        {
            get
            {
                if (m_shapeType == DestinationValueType.unknown)
                {
                    m_shapeType = (DestinationValueType)XmlUtilities.getAttribute(Xml, "shapeType",
                        typeof(DestinationValueType), DestinationValueType.unknown);
                    // Attribute, name, alternative name and phase are not shape types. If the XML
                    // holds one of them it reads as unknown and is looked up again on every
                    // access.
                    if (m_shapeType == DestinationValueType.attribute ||
                        m_shapeType == DestinationValueType.featureAlternativeName ||
                        m_shapeType == DestinationValueType.featureName ||
                        m_shapeType == DestinationValueType.featurePhase)
                        m_shapeType = DestinationValueType.unknown;
                }
                return m_shapeType;
            }
            set
            {
                // Non-shape types are ignored and nothing is written, matching the filter in the
                // getter and in AddShape.
                if (value == DestinationValueType.unknown
                    || value == DestinationValueType.attribute
                    || value == DestinationValueType.featureAlternativeName
                    || value == DestinationValueType.featureName
                    || value == DestinationValueType.featurePhase)
                    return;

                m_shapeType = value;

                Xml.SetAttribute("shapeType", value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the convert format.
        /// </summary>
        public string ConvertFormat
        {
            get
            {
                return Xml.GetAttribute("convertFormat");
            }
            set
            {
                // A blank format removes the attribute, so reading it back gives an empty string.
                if (string.IsNullOrWhiteSpace(value))
                    Xml.RemoveAttribute("convertFormat");
                else
                    Xml.SetAttribute("convertFormat", value);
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
                    // A non-null destination removes any Plugin element; null removes the
                    // destination element itself.
                    XmlNode pluginNode = Xml.SelectSingleNode("Plugin");
                    if (pluginNode != null)
                        Xml.RemoveChild(pluginNode);
                }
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
                return new MappingValueTable(getChild("MappingValues"));
            }
        }

        /// <summary>
        /// If the shape has valid default value.
        /// </summary>
        public bool IsDefaultValue
        {
            get
            {
                return hasChild("DefaultValue");
            }
        }

        /// <summary>
        /// Default value. 
        /// </summary>
        public string DefaultValue
        {
            get
            {
                XmlElement pNode = Xml.SelectSingleNode("DefaultValue") as XmlElement;
                if (pNode == null)
                    return null;
                return pNode.InnerText;
            }
            set
            {
                // Null or empty removes the default value.
                if (string.IsNullOrEmpty(value))
                    removeChildren("DefaultValue");
                else
                {
                    // A default value replaces the destination attribute id; the two are exclusive
                    // in this direction only.
                    removeChildren("DestinationFeatureAttributeTypeId");
                    getChild("DefaultValue").InnerText = value;
                }
            }
        }

        /// <summary>
        /// Deletes the default value.
        /// </summary>
        void DeleteDefaultValue()
        {
            removeChildren("DefaultValue");
        }

        /// <summary>
        /// Deletes the destination feature attribute type identifier.
        /// </summary>
        void DeleteDestinationFeatureAttributeTypeId()
        {
            removeChildren("DestinationFeatureAttributeTypeId");
        }
    }

    /// <summary>
    /// ShapeAttribute2AttributeCollection class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.XmlEntry" />
    public class ShapeAttribute2AttributeCollection : XmlEntry
    {
        /// <summary>
        /// internal Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        internal ShapeAttribute2AttributeCollection(XmlElement xmlNode) : base(xmlNode)
        {
        }

        /// <summary>
        /// Removes all.
        /// </summary>
        public void RemoveAll()
        {
            // The node list is filled before removal starts, so removing its nodes one by one does
            // not skip any.
            XmlNodeList nl = Xml.SelectNodes("ShapeAttribute");
            foreach (XmlNode node in nl)
                Xml.RemoveChild(node);
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public ShapeAttribute2Attribute[] Items
        {
            get
            {
                XmlNodeList nl = Xml.SelectNodes("ShapeAttribute");
                ShapeAttribute2Attribute[] items = new ShapeAttribute2Attribute[nl.Count];
                int i = 0;
                foreach (XmlNode node in nl)
                {
                    // A new wrapper is made on each read, so the cached shape type is not shared
                    // between calls.
                    items[i++] = new ShapeAttribute2Attribute(node as XmlElement);
                }

                return items;
            }
        }

        /// <summary>
        /// Add shape to ShapeAttribute
        /// </summary>
        /// <param name="shapeType"> shape type </param>
        /// <returns> ShapeAttribute2Attribute </returns>
        public ShapeAttribute2Attribute AddShape(DestinationValueType shapeType)
        {
            // Non-shape types add nothing and return null, so callers must check the result.
            switch (shapeType)
            {
                case DestinationValueType.unknown:
                case DestinationValueType.attribute:
                case DestinationValueType.featureAlternativeName:
                case DestinationValueType.featureName:
                case DestinationValueType.featurePhase:
                    return null;
            }

            XmlElement pNode = Xml.OwnerDocument.CreateElement("ShapeAttribute");
            // The element is attached before the constructor sets shapeType on it.
            Xml.AppendChild(pNode);
            return new ShapeAttribute2Attribute(pNode, shapeType);
        }
    }
}
