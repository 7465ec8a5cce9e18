/*
 * Converts a RemoveColumnCommand to and from XML, storing its Column as a single child element.
 */
using System;
using System.Xml;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class RemoveColumnCommandXmlAdapter
		: FormatCommandXmlAdapterBase
	{
		public override FormatCommandBase Read(XmlNode node)
		{
			if (null == node)
			{
				return null;
			}

			var command = new RemoveColumnCommand();

			// Children are matched by local name, so namespace prefixes are ignored. Unknown
			// children are skipped, and a missing Column or text that fails to parse leaves the
			// value the new command started with.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string childName = childNode.LocalName;
				switch (childName)
				{
				case TAG_COLUMN:
					var columnValue = 0;
					if (Int32.TryParse(childNode.InnerText, out columnValue))
					{
						command.Column = columnValue;
					}
					break;
				default:
					break;
				}
			}
			return command;
		}

		public override void Write(XmlWriter writer, FormatCommandBase command)
		{
			var removeColumnCommand = command as RemoveColumnCommand;
			if (null == removeColumnCommand || null == writer)
			{
				return;
			}

			// Only the Column child element is written; no element enclosing the command is
			// written here.
			writer.WriteStartElement(TAG_COLUMN);
			writer.WriteString(removeColumnCommand.Column.ToString());
			writer.WriteEndElement();
		}

		public override Type CommandType { get { return typeof (RemoveColumnCommand); } }

		private const string TAG_COLUMN = "Column";
	}
}
