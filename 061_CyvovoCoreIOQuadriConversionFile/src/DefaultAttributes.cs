/*
 * Reads and edits DefaultAttributes elements. The table wraps each existing DefaultAttributes
 * child of its element when built and appends new ones through createEntry. Each entry exposes a
 * comma-separated list of feature type ids and a collection of destination attribute ids kept in
 * its element.
 */
namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    using System.Xml;

    public class DefaultAttributes : BaseTableEntry
    {
        public DefaultAttributes(BaseTable table, XmlElement xmlNode)
            : base(table, xmlNode)
        {
        }
        public FeatureAttributeTypeIdCollection DestinationFeatureAttributeTypeIds
        {
            get
            {
                // A new collection is built on each read, over the same element.
                return new FeatureAttributeTypeIdCollection(new DefaultAtributeValue(null), Xml);
            }
        }
        public int[] FeatureTypeIds
        {
            get
            {
                // Stored as comma-separated integers, e.g. featureTypeIds="3,7" gives {3, 7}; a
                // missing or blank attribute gives null.
                string val = Xml.GetAttribute("featureTypeIds");
                if (string.IsNullOrWhiteSpace(val))
                    return null;
                string[] ids = val.Split(',');
                int[] res = new int[ids.Length];
                for (int i = 0; i < ids.Length; i++)
                    res[i] = int.Parse(ids[i]);
                return res;
            }
            set
            {
                // Null or an empty array removes the attribute, so it reads back as null.
                if (value == null || value.Length == 0)
                    Xml.RemoveAttribute("featureTypeIds");
                else
                    Xml.SetAttribute("featureTypeIds", string.Join(",", value));
            }
        }
    }

    public class DefaultAttributeTable : BaseTable
    {
        public const string Tag = "DefaultAttributes";
        /// <summary>
        /// Initializes a new instance of the DefaultAttributeTable class.
        /// </summary>
        public DefaultAttributeTable(System.Xml.XmlElement xmlNode)
            : base(xmlNode)
        {
            System.Xml.XmlNodeList listNode;

            // Wraps every existing DefaultAttributes child in document order.
            listNode = xmlNode.SelectNodes(Tag);
            foreach (System.Xml.XmlNode node in listNode)
            {
                m_tableEntries.Add(this.createInternalEntry((System.Xml.XmlElement)node));
            }
        }

        /// <summary>
        /// Adds the wrapper to the entry list and the element to the DOM together, keeping both in
        /// step.
        /// </summary>
        public override IBaseTableEntry createEntry()
        {
            System.Xml.XmlElement node = Xml.OwnerDocument.CreateElement(Tag);
            IBaseTableEntry entry = this.createInternalEntry(node);
            m_tableEntries.Add(entry);
            Xml.AppendChild(node);
            return entry;
        }
        protected virtual IBaseTableEntry createInternalEntry(System.Xml.XmlElement xmlNode)
        {
            return new DefaultAttributes(this, xmlNode);
        }
    }
}
