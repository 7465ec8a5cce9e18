using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// One row of the SpatialAttribute2SpatialAttributeTable: a source feature type and spatial
    /// attribute type and the destination ones they become.
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.BaseTableEntry" />
    public class SA2SATableEntry : BaseTableEntry
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="table"> The table. </param>
        /// <param name="xmlNode"> The XML node. </param>
        public SA2SATableEntry(BaseTable table, XmlElement xmlNode) : base(table, xmlNode)
        {
        }

        public int SourceFeatureTypeId
        {
            get { return GetId("SourceFeatureTypeId"); }
            set { getChild("SourceFeatureTypeId").InnerText = value.ToString(); }
        }

        public int SourceSpatialAttributeTypeId
        {
            get { return GetId("SourceSpatialAttributeTypeId"); }
            set { getChild("SourceSpatialAttributeTypeId").InnerText = value.ToString(); }
        }

        public int DestinationFeatureTypeId
        {
            get { return GetId("DestinationFeatureTypeId"); }
            set { getChild("DestinationFeatureTypeId").InnerText = value.ToString(); }
        }

        public int DestinationSpatialAttributeTypeId
        {
            get { return GetId("DestinationSpatialAttributeTypeId"); }
            set { getChild("DestinationSpatialAttributeTypeId").InnerText = value.ToString(); }
        }

        /// <summary>
        /// The id in the child element's text; 0 when the child is missing.
        /// </summary>
        private int GetId(string tagName)
        {
            XmlElement child = getChildWithoutCreated(tagName);
            return child == null ? 0 : int.Parse(child.InnerText);
        }
    }
}
