/*
 * Builds a ChildOf condition as a table of Feature entries. It first wraps every Feature child.
 * Only when there are none does it fall back to comma-separated type ids in the element's text,
 * turning each one into a new Feature child through createEntry.
 */
using System;
using System.Xml;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
	/// <summary>
	/// Summary description for ChildOfCondition.
	/// </summary>
	public class ChildOfCondition : BaseTable
	{
		public const string ChildTag = "Feature";
		public const string Tag = "ChildOf";

		public ChildOfCondition(XmlElement xmlNode) : base(xmlNode)
		{
			foreach(XmlNode child in xmlNode.ChildNodes)
			{
				if (child.LocalName == ChildTag)
				{
					// заполнение из нового формата данных
					m_tableEntries.Add(new ChildOfFeature(this, (XmlElement)child));
				}
			}
				// если дочерниских ChildOfFeature нет, ищем в первых строках
			if (m_tableEntries.Count == 0)
			{
				// For the text "12, 0, x,7" the split gives four pieces. The 0 is skipped and x
				// fails TryParse, so Feature entries with typeId 12 and 7 are appended. The
				// original text stays in the element.
				string txt = xmlNode.InnerText.Trim();
				string[] arr = txt.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);
				if (arr == null || arr.Length == 0)
					return;
				for(int i =0; i< arr.Length; i++)
				{
					int key;
					if (int.TryParse(arr[i],out key))
					{
						if (key != 0)
						{
							ChildOfFeature childOfFeature = (ChildOfFeature)createEntry();
							childOfFeature.Xml.SetAttribute("typeId", key.ToString());
						}
					}
				}
			}
		}

		public override IBaseTableEntry createEntry()
		{
			XmlElement xmlEl = Xml.OwnerDocument.CreateElement(ChildTag);
			this.Xml.AppendChild(xmlEl);
			ChildOfFeature entry = new ChildOfFeature(this, xmlEl);
			m_tableEntries.Add(entry);
			return entry;
		}
	}
}
