/*
 * Converts a RemoveLeadingLinesCommand to and from XML as a single Lines child element holding the
 * line count as text.
 */
using System;
using System.Xml;

namespace Cyvovo.Core.IO
{
	public class RemoveLeadingLinesCommandXmlAdapter : FormatCommandXmlAdapterBase
	{
		#region FormatCommandXmlAdapterBase Members
		public override FormatCommandBase Read(XmlNode node)
		{
			if (node == null) { return null; }
			RemoveLeadingLinesCommand command = new RemoveLeadingLinesCommand();

			// Children are matched by local name, case-sensitively. If several Lines elements are
			// present, the last one that parses wins; text that is not an integer leaves the count
			// at its default of 0.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string localName = childNode.LocalName;
				if (localName == TAG_LINES)
				{
					int lines = 0;
					if (int.TryParse(childNode.InnerText, out lines))
					{
						command.NumLines = lines;
					}
				}
			}
			return command;
		}

		public override void Write(XmlWriter writer, FormatCommandBase command)
		{
			RemoveLeadingLinesCommand removeLeadingLines = command as RemoveLeadingLinesCommand;
			// Nothing is written when the command is of another type or the writer is null.
			if (removeLeadingLines == null || writer == null) { return; }

			writer.WriteStartElement(TAG_LINES);
			writer.WriteString(removeLeadingLines.NumLines.ToString());
			writer.WriteEndElement();
		}


		public override Type CommandType
		{
			get
			{
				return typeof(RemoveLeadingLinesCommand);
			}
		}
		#endregion

		#region XML element and attribute names
		private const string TAG_LINES = "Lines";
		#endregion

	}
}
