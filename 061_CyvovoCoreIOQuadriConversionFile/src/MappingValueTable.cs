using System.Collections.Generic;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// MappingValueTable class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.XmlEntry" />
    public class MappingValueTable : XmlEntry
    {
        /// <summary>
        /// The entries
        /// </summary>
        protected List<MappingValueEntry> m_entries = new List<MappingValueEntry>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        public MappingValueTable(XmlElement xmlNode) : base(xmlNode)
        {
            // GetElementsByTagName searches all descendants, not only direct children. A nested
            // MappValueEntry would be listed, but RemoveEntry would then fail, because it removes
            // only direct children.
            XmlNodeList nl = Xml.GetElementsByTagName("MappValueEntry");
            foreach (XmlElement node in nl)
                m_entries.Add(new MappingValueEntry(node));
        }

        /// <summary>
        /// Add entry
        /// </summary>
        /// <param name="srcVal"> The source value </param>
        /// <param name="desVal"> The destination value </param>
        /// <returns> MappingValueEntry </returns>
        public MappingValueEntry AddEntry(string srcVal, string desVal)
        {
            MappingValueEntry entry = new MappingValueEntry(Xml, srcVal, desVal);
            m_entries.Add(entry);
            return entry;
        }

        /// <summary>
        /// Remove entry
        /// </summary>
        /// <param name="entry"> The entry to remove </param>
        public void RemoveEntry(MappingValueEntry entry)
        {
            // The entry must be a direct child of this table's element, or RemoveChild throws
            // after the list has already dropped it.
            m_entries.Remove(entry);
            Xml.RemoveChild(entry.Xml);
        }

        /// <summary>
        /// Entries in the table
        /// </summary>
        public List<MappingValueEntry> Entries
        {
            get
            {
                // This returns the live list. Adding to or removing from it directly does not
                // touch the XML; use AddEntry and RemoveEntry to keep the two in step.
                return m_entries;
            }
        }
    }
}
