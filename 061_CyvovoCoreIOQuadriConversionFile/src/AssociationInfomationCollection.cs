/*
 * Table of Association entries under one element. The constructor wraps each existing Association
 * child in document order. createEntry makes a new Association element, appends it to the XML and
 * to the entry list, and returns it for the caller to fill in.
 */
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for AssociationInfomationCollection.
	/// </summary>
	public class AssociationInfomationCollection : BaseTable
	{

		public AssociationInfomationCollection(XmlElement xmlNode) : base(xmlNode)
		{
			XmlNodeList childs = xmlNode.SelectNodes("Association");
			foreach (XmlNode child in childs)
			{
				m_tableEntries.Add(new AssociationInfomation(this, (XmlElement)child));
			}
		}

		public AssociationInfomation getEntry(int index)
		{
			return (AssociationInfomation)m_tableEntries[index];
		}

		public override IBaseTableEntry createEntry()
		{
			XmlElement xmlEl = Xml.OwnerDocument.CreateElement("Association");
			AssociationInfomation entry = new AssociationInfomation(this, xmlEl);
			this.Xml.AppendChild(xmlEl);
			m_tableEntries.Add(entry);
			return entry;
		}
	}
}
