using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// Maps the spatial attributes of a source feature type to those of a destination feature
    /// type; one SA2SATableEntry a pair.
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.BaseTable" />
    public class SpatialAttribute2SpatialAttributeTable : BaseTable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        public SpatialAttribute2SpatialAttributeTable(XmlElement xmlNode) : base(xmlNode)
        {
            foreach (XmlNode childNode in xmlNode.SelectNodes("SA2SATableEntry"))
            {
                m_tableEntries.Add(new SA2SATableEntry(this, (XmlElement)childNode));
            }
        }

        /// <summary>
        /// Create entry.
        /// </summary>
        /// <returns> new empty entry </returns>
        public override IBaseTableEntry createEntry()
        {
            XmlElement node = Xml.OwnerDocument.CreateElement("SA2SATableEntry");
            SA2SATableEntry entry = new SA2SATableEntry(this, node);
            m_tableEntries.Add(entry);
            Xml.AppendChild(node);
            return entry;
        }
    }
}
