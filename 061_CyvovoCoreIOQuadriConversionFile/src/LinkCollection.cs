using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// Link Collection class
    /// </summary>
    /// <seealso cref="Cyvovo.Core.IO.Quadri.ConversionFileHandler.XmlEntry" />
    public class LinkCollection : XmlEntry
    {
        private XmlNodeList m_links;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        public LinkCollection(XmlElement xmlNode) : base(xmlNode)
        {
            // The node list is captured once. RemoveLink refreshes it, but AppendLink and outside
            // edits do not.
            m_links = xmlNode.SelectNodes("Link");
        }

        /// <summary>
        /// Count of links.
        /// </summary>
        public int Count
        {
            get
            {
                // This counts the cached list, so links appended since the last refresh are not
                // counted here.
                return m_links.Count;
            }
        }

        /// <summary>
        /// Gets the link.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns> Link </returns>
        public Link GetLink(int index)
        {
            // Each call returns a new wrapper over the same element; an index out of range on the
            // cached list gives no element to wrap.
            return new Link((XmlElement)m_links[index]);
        }

        /// <summary>
        /// Appends the link.
        /// </summary>
        /// <returns> Link </returns>
        public Link AppendLink()
        {
            // The cached list is not refreshed here, so Count and GetLink miss the new link until
            // a removal re-selects.
            XmlElement node = Xml.OwnerDocument.CreateElement("Link");
            Xml.AppendChild(node);
            return new Link(node);
        }

        /// <summary>
        /// Removes the link.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveLink(int index)
        {
            Xml.RemoveChild(m_links[index]);
            // The list is re-selected after removing, so later indexes shift down by one.
            m_links = Xml.SelectNodes("Link");
        }

        /// <summary>
        /// Removes the link.
        /// </summary>
        /// <param name="link">The link.</param>
        public void RemoveLink(Link link)
        {
            Xml.RemoveChild(link.Xml);
            // The link must be a direct child of this collection's element, otherwise RemoveChild
            // throws.
            m_links = Xml.SelectNodes("Link");
        }
    }
}
