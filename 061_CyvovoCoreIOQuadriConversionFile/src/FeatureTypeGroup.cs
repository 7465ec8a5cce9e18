using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// FeatureTypeGroup class
    /// </summary>
    public class FeatureTypeGroup : BaseTable, IBaseTableEntry, IXmlEntry
    {
        /// <summary>
        /// Name of the entries
        /// </summary>
        string m_strEntryName;

        /// <summary>
        /// The base table the group is in
        /// </summary>
        BaseTable m_Table;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="table"> base table the entries are in </param>
        /// <param name="xmlNode"> The xml node to base the object off of </param>
        /// <param name="strEntryName"> The entry name </param>
        public FeatureTypeGroup(BaseTable table, XmlElement xmlNode, string strEntryName) : base(xmlNode)
        {
            // Entries are read only from direct children whose tag matches the entry name; a group
            // built with another name sees only those children.
            m_strEntryName = strEntryName;
            m_Table = table;
            XmlNodeList nodes = xmlNode.SelectNodes(m_strEntryName);
            foreach (XmlNode childNode in nodes)
            {
                // Each matching child is cast to XmlElement; the XPath selects elements by name,
                // so the cast holds for any child it returns.
                m_tableEntries.Add(createInternalEntry((XmlElement)childNode));
            }
        }

        /// <summary>
        /// Constructor 2
        /// </summary>
        /// <param name="table"> base table </param>
        /// <param name="xmlNode"> xml node </param>
        public FeatureTypeGroup(BaseTable table, XmlElement xmlNode) : this(table, xmlNode, "F2FTableEntry")
        {
        }

        /// <summary>
        /// Get base table
        /// </summary>
        public BaseTable Table
        {
            get
            {
                return m_Table;
            }
        }

        /// <summary>
        /// Get/Set the name
        /// </summary>
        public string Name
        {
            get
            {
                return getChild("GroupName").InnerText;
            }
            set
            {
                getChild("GroupName").InnerText = value;
            }
        }

        /// <summary>
        /// Override base table
        /// </summary>
        public override IBaseTableEntry createEntry()
        {
            // The new element takes the same tag the constructor used for reading, so a created
            // entry is found again when the group is rebuilt from its XML.
            XmlElement xmlNode = Xml.OwnerDocument.CreateElement(m_strEntryName);
            F2FTableEntry entry = createInternalEntry(xmlNode);
            m_tableEntries.Add(entry);
            // The wrapper is added to the list before the element is attached, so the list and the
            // XML children stay in the same order.
            Xml.AppendChild(xmlNode);
            return entry;
        }

        /// <summary>
        /// Create virtual F2F table entry to add
        /// </summary>
        protected virtual F2FTableEntry createInternalEntry(XmlElement xmlNode)
        {
            // Subclasses override this to wrap each child in another entry type; the base
            // constructor has already run, so overrides must not rely on fields set later in a
            // subclass constructor.
            return new F2FTableEntry(this, xmlNode);
        }
    }
}
