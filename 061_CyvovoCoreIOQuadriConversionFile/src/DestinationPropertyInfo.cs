/*
 * Describes the target of a mapped property. It holds a destination kind read once and cached, an
 * optional DestinationFeatureAttributeTypeId child and a spatial attribute id. The setters remove
 * the XML that would conflict with the newly chosen destination.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    using System.Xml;

    public class DestinationPropertyInfo : XmlEntry
    {
        public DestinationPropertyInfo(System.Xml.XmlElement xmlNode)
            : base(xmlNode)
        {
        }

        /// <summary>
        /// unknown marks the cache as not yet read; it is never written to the XML.
        /// </summary>
        protected DestinationValueType m_desType = DestinationValueType.unknown;
        public DestinationValueType DestinationType
        {
            get
            {
                if (m_desType == DestinationValueType.unknown)
                {
                    // The first read takes destinationType from the XML, falling back to
                    // attribute; later reads use the cache even if the XML changes.
                    m_desType = (DestinationValueType)XmlUtilities.getAttribute(Xml, "destinationType", typeof(DestinationValueType), DestinationValueType.attribute);
                }
                return m_desType;
            }
            set
            {
                // unknown is rejected, so the cache keeps a real value once set.
                if (value == DestinationValueType.unknown)
                    return;

                m_desType = value;
                Xml.SetAttribute("destinationType", value.ToString());
                // Setting an explicit destination type drops the isFeatureName attribute.
                Xml.RemoveAttribute("isFeatureName");
            }
        }
        public bool HasDestinationFeatureAttributeTypeId
        {
            get
            {
                return this.hasChild("DestinationFeatureAttributeTypeId");
            }
        }
        public DestinationFeatureAttributeTypeId DestinationFeatureAttributeTypeId
        {
            get
            {
                // Wraps the child on each read; check HasDestinationFeatureAttributeTypeId first.
                return new DestinationFeatureAttributeTypeId(this.getChild("DestinationFeatureAttributeTypeId"));
            }
            set
            {
                // Null removes the child; a non-null value removes the Plugin child and the
                // spatialAttrTypeId attribute.
                if (value == null)
                {
                    System.Xml.XmlNode node = Xml.SelectSingleNode("DestinationFeatureAttributeTypeId");
                    if (node != null)
                        Xml.RemoveChild(node);
                }
                else
                {
                    //remove the 'Plugin' node
                    System.Xml.XmlNode node = Xml.SelectSingleNode("Plugin");
                    if (node != null)
                        Xml.RemoveChild(node);

                    //remove the spatialAttrTypeId value
                    this.DestinationSpatialAttributeTypeId = 0;
                }
            }
        }
        public int DestinationSpatialAttributeTypeId
        {
            get
            {
                // 0 stands for no spatial attribute: absent reads as 0, and setting 0 removes the
                // attribute.
                return XmlUtilities.getAttribute(Xml, "spatialAttrTypeId", 0);
            }
            set
            {
                if (value == 0)
                    Xml.RemoveAttribute("spatialAttrTypeId");
                else
                    Xml.SetAttribute("spatialAttrTypeId", value.ToString());
            }
        }
    }
}
