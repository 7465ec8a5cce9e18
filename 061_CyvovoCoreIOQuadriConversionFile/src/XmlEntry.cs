using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    /// <summary>
    /// Wraps one XmlElement of the conversion file; the properties of the derived classes read and
    /// write its attributes and children directly.
    /// </summary>
    public class XmlEntry : IXmlEntry
    {
        private readonly XmlElement m_xml;

        public XmlEntry(XmlElement xmlNode)
        {
            m_xml = xmlNode;
        }

        public XmlElement Xml
        {
            get { return m_xml; }
        }

        /// <summary>
        /// The first child element under any of the tags; one under the first tag is appended when
        /// there is none yet.
        /// </summary>
        public XmlElement getChild(params string[] tagNames)
        {
            return XmlUtilities.getChild(m_xml, tagNames);
        }

        /// <summary>
        /// The first child element under any of the tags, or null.
        /// </summary>
        public XmlElement getChildWithoutCreated(params string[] tagNames)
        {
            return XmlUtilities.getChildWithoutCreated(m_xml, tagNames);
        }

        public bool hasChild(params string[] tagNames)
        {
            return XmlUtilities.hasChild(m_xml, tagNames);
        }

        /// <summary>
        /// Removes every child element with this tag.
        /// </summary>
        public void removeChildren(string tagName)
        {
            foreach (XmlNode child in m_xml.SelectNodes(tagName))
                m_xml.RemoveChild(child);
        }
    }
}
