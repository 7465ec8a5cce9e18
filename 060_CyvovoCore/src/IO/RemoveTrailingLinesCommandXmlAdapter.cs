/*
 * Converts a RemoveTrailingLinesCommand to and from XML as one Lines child element whose text is
 * the line count.
 */
using System;
using System.Xml;

namespace Cyvovo.Core.IO
{
	public class RemoveTrailingLinesCommandXmlAdapter : FormatCommandXmlAdapterBase
	{
		#region FormatCommandXmlAdapterBase Members
		public override FormatCommandBase Read(XmlNode node)
		{
			if (node == null) { return null; }
			RemoveTrailingLinesCommand command = new RemoveTrailingLinesCommand();

			foreach (XmlNode childNode in node.ChildNodes)
			{
				string localName = childNode.LocalName;
				if (localName == TAG_LINES)
				{
					int lines = 0;
					// Setting NumLines through the property raises Changed, but the command was
					// just created here. Text that is not an integer keeps the default of 0.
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
			RemoveTrailingLinesCommand removeTrailingLines = command as RemoveTrailingLinesCommand;
			// A null writer, or a command of another type, results in nothing being written.
			if (removeTrailingLines == null || writer == null) { return; }

			writer.WriteStartElement(TAG_LINES);
			writer.WriteString(removeTrailingLines.NumLines.ToString());
			writer.WriteEndElement();
		}


		public override Type CommandType
		{
			get
			{
				return typeof(RemoveTrailingLinesCommand);
			}
		}
		#endregion

		#region XML element and attribute names
		private const string TAG_LINES = "Lines";
		#endregion

	}
}
