/*
 * Converts a RemoveLeadingLinesCommand to and from XML, keeping NumLines in a "Lines" child
 * element.
 */
using System;
using System.Xml;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class RemoveLeadingLinesCommandXmlAdapter
		: FormatCommandXmlAdapterBase
	{
		public override FormatCommandBase Read(XmlNode node)
		{
			if (null == node)
			{
				return null;
			}

			var command = new RemoveLeadingLinesCommand();

			// Children are matched by local name and other elements are ignored. Text that fails
			// to parse leaves NumLines at its starting value. The setter raises Changed, but the
			// new command has no subscribers yet.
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
			var removeLeadingLinesCommand = command as RemoveLeadingLinesCommand;
			if (null == removeLeadingLinesCommand || null == writer)
			{
				return;
			}

			// Writes only the Lines element; no element enclosing the command is written here.
			writer.WriteStartElement(TAG_LINES);
			writer.WriteString(removeLeadingLinesCommand.NumLines.ToString());
			writer.WriteEndElement();
		}

		public override Type CommandType { get { return typeof (RemoveLeadingLinesCommand); } }

		private const string TAG_LINES = "Lines";
	}
}
