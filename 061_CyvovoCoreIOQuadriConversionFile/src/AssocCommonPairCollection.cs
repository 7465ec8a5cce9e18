/*
 * Table over the Pair children of one element. The constructor wraps each existing Pair in
 * document order, and createEntry appends a new Pair both to the XML and to the entry list, so
 * list order follows element order.
 */
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	public class AssocCommonPairCollection : BaseTable
	{

		public AssocCommonPairCollection(XmlElement xmlNode) : base(xmlNode)
		{
			XmlNodeList childs = xmlNode.SelectNodes("Pair");
			foreach (XmlNode child in childs)
			{
				m_tableEntries.Add(new AssocCommonPair(this, (XmlElement)child));
			}
		}

		public AssocCommonPair getEntry(int index)
		{
			return (AssocCommonPair)m_tableEntries[index];
		}

		public override IBaseTableEntry createEntry()
		{
			XmlElement xmlEl = Xml.OwnerDocument.CreateElement("Pair");
			AssocCommonPair entry = new AssocCommonPair(this, xmlEl);
			this.Xml.AppendChild(xmlEl);
			m_tableEntries.Add(entry);
			return entry;
		}
	}
}
