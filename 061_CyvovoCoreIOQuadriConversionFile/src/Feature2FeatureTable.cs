using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// Feature2FeatureTable class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.BaseTable" />
    public class Feature2FeatureTable : BaseTable
    {
        /// <summary>
        /// The child tag
        /// </summary>
        string m_strChildTag;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        /// <param name="childTag"> The child tag. </param>
        public Feature2FeatureTable(XmlElement xmlNode, string childTag) : base(xmlNode)
        {
            // The child tag is stored before the loop and reused by createEntry, so read and
            // created entries always share one tag.
            m_strChildTag = childTag;
            XmlNodeList nodes = xmlNode.SelectNodes(m_strChildTag);
            foreach (XmlNode childNode in nodes)
            {
                m_tableEntries.Add(createInternalEntry((XmlElement)childNode));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        public Feature2FeatureTable(XmlElement xmlNode) : this(xmlNode, "F2FTableEntry")
        {
        }

        /// <summary>
        /// Create an entry
        /// </summary>
        /// <returns>new empty entry</returns>
        public override IBaseTableEntry createEntry()
        {
            // The element is made from the owner document of this table, because a node from
            // another document cannot be appended here.
            XmlElement xmlNode = Xml.OwnerDocument.CreateElement(m_strChildTag);
            IBaseTableEntry entry = createInternalEntry(xmlNode);
            // The entry goes into the list before its element is appended, so the list order
            // follows the order of the XML children.
            m_tableEntries.Add(entry);
            Xml.AppendChild(xmlNode);
            return entry;
        }

        /// <summary>
        /// Create virtual F2F table entry to add
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        /// <returns> F2FTableEntry </returns>
        protected virtual IBaseTableEntry createInternalEntry(XmlElement xmlNode)
        {
            // Overridable so a derived table can wrap its children in a different entry class;
            // this runs from the base constructor, before any derived constructor body.
            return new F2FTableEntry(this, xmlNode);
        }
    }
}
