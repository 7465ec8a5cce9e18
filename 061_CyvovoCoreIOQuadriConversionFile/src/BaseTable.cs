/*
 * Abstract base for tables that mirror a list of child elements. m_tableEntries holds one wrapper
 * per child, and each removal takes the element out of the XML and the wrapper out of the list
 * together, keeping the two in step. Subclasses supply createEntry.
 */
using System.Xml;
using System.Collections;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for BaseTable.
	/// </summary>
	public abstract class BaseTable: XmlEntry,IBaseTable
	{
		protected ArrayList m_tableEntries = new System.Collections.ArrayList();

		public BaseTable(XmlElement xmlNode):base(xmlNode)
		{
		}
		
		public IBaseTableEntry getEntry(int index)
		{
			return (IBaseTableEntry)m_tableEntries[index];
		}

		public void removeEntry(int index)
		{
			IBaseTableEntry entry = getEntry(index);
			// XmlNode.RemoveChild throws ArgumentException if the entry's element is not a child
			// of this table's element.
			Xml.RemoveChild(entry.Xml);
			m_tableEntries.RemoveAt(index);
		}

		public void removeEntry(BaseTableEntry entry)
		{
			Xml.RemoveChild(entry.Xml);
			m_tableEntries.Remove(entry);
		}

		public void removeAllEntry()
		{
			foreach(IBaseTableEntry entry in m_tableEntries)
			{
				Xml.RemoveChild(entry.Xml);
			}
			m_tableEntries.Clear();
		}
		
		public abstract IBaseTableEntry createEntry();

		public int Count 
		{
			get{return m_tableEntries.Count;}
		}
	}
}
