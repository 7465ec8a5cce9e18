/*
 * Converts a RemoveTrailingLinesCommand to and from XML, storing its NumLines as text in a "Lines"
 * child element.
 */
using System;
using System.Xml;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class RemoveTrailingLinesCommandXmlAdapter
		: FormatCommandXmlAdapterBase
	{
		public override FormatCommandBase Read(XmlNode node)
		{
			if (null == node)
			{
				return null;
			}

			var command = new RemoveTrailingLinesCommand();

			// Children are matched by local name, so prefixes do not matter, and unrelated
			// elements are skipped. A Lines value that is missing or not an integer leaves
			// NumLines as it was when the command was created.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string childName = childNode.LocalName;
				switch (childName)
				{
					case TAG_LINES:
						var lineValue = 0;
						if(Int32.TryParse(childNode.InnerText,out lineValue))
						{
							command.NumLines = lineValue;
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
			var removeTrailingLinesCommand = command as RemoveTrailingLinesCommand;
			if (null == removeTrailingLinesCommand || null == writer)
			{
				return;
			}

			// Emits only the Lines element; no element enclosing the command is written here.
			writer.WriteStartElement(TAG_LINES);
			writer.WriteString(removeTrailingLinesCommand.NumLines.ToString());
			writer.WriteEndElement();
		}

		public override Type CommandType { get { return typeof (RemoveTrailingLinesCommand); } }

		private const string TAG_LINES = "Lines"; 
	}
}
