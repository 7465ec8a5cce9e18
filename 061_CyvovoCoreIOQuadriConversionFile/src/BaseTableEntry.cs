/*
 * Base for table rows: an XML element wrapper that also keeps the table it was created for,
 * exposed read-only through Table.
 */
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for BaseTableEntry.
	/// </summary>
	public class BaseTableEntry: XmlEntry,IBaseTableEntry
	{
		BaseTable m_Table;
		public BaseTableEntry(BaseTable table, XmlElement xmlNode):base(xmlNode)
		{
			m_Table = table;
		}
		public BaseTable Table
		{
			get{return m_Table;}
		}
	}
}
