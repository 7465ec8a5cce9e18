/*
 * Holds a table of Entry elements, each pairing a parent feature type with association settings.
 * AssociationTable wraps the existing Entry children at construction and appends new ones through
 * createEntry. Each AssociationTableEntry reads its attributes on demand and hands its own element
 * to AssociationInfomationCollection, which picks out the Association children.
 */
using Cyvovo.Core.IO.Quadri;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    public class AssociationTableEntry : BaseTableEntry
    {
        public AssociationTableEntry(BaseTable table, XmlElement xmlNode) : base(table, xmlNode)
        {
        }

        public int ParentFeatureType
        {
            // An absent, empty or whitespace-only attribute reads as 0. Any other text goes to
            // int.Parse, which throws if it is not an integer.
            get { string str = Xml.GetAttribute("parentFeatureType"); if (string.IsNullOrWhiteSpace(str)) return 0; return int.Parse(str); }
            set { Xml.SetAttribute("parentFeatureType", value.ToString()); }
        }

        public bool UseNetElementFromSource
        {
            // Written as lowercase true or false, and read with false as the fallback.
            get { return XmlUtilities.getAttribute(Xml, "useSourceNetElement", false); }
            set { Xml.SetAttribute("useSourceNetElement", value ? "true" : "false"); }
        }

        public AssociationInfomationCollection Associations
        {
            get
            {
                // Built anew from the current XML on every access.
                return new AssociationInfomationCollection(Xml);
            }
        }

        public ParrentChildAssocTestType TestFromSource
        {
            get
            {
                // Read as a ParrentChildAssocTestType member name, with parentInSrcChildInSrc as
                // the fallback; the setter writes the member name.
                return (ParrentChildAssocTestType)XmlUtilities.getAttribute(Xml, "testFromSource", typeof(ParrentChildAssocTestType), ParrentChildAssocTestType.parentInSrcChildInSrc);
            }
            set { Xml.SetAttribute("testFromSource", value.ToString()); }
        }
    };

    /// <summary>
    /// Summary description for AssociationTable.
    /// </summary>
    public class AssociationTable : BaseTable
    {
        public AssociationTable(XmlElement xmlNode) : base(xmlNode)
        {
            XmlNodeList entries = xmlNode.SelectNodes("Entry");
            foreach (XmlNode entryNode in entries)
            {
                m_tableEntries.Add(new AssociationTableEntry(this, (XmlElement)entryNode));
            }
        }

        public AssociationTableEntry getEntry(int index)
        {
            return (AssociationTableEntry)m_tableEntries[index];
        }

        public override IBaseTableEntry createEntry()
        {
            XmlElement xmlEl = Xml.OwnerDocument.CreateElement("Entry");
            AssociationTableEntry entry = new AssociationTableEntry(this, xmlEl);
            this.Xml.AppendChild(xmlEl);
            m_tableEntries.Add(entry);
            return entry;
        }
    }
}
