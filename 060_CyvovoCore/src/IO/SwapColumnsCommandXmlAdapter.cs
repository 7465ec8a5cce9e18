/*
 * Converts a SwapColumnsCommand to and from XML as Column1 and Column2 child elements. These hold
 * the zero-based indexes, not the one-based numbers shown by Name.
 */
using System;
using System.Xml;

namespace Cyvovo.Core.IO
{
	public class SwapColumnsCommandXmlAdapter : FormatCommandXmlAdapterBase
	{
		#region FormatCommandXmlAdapterBase Members
		public override FormatCommandBase Read(XmlNode node)
		{
			if (node == null) { return null; }
			SwapColumnsCommand command = new SwapColumnsCommand();

			foreach (XmlNode childNode in node.ChildNodes)
			{
				string localName = childNode.LocalName;
				// A missing or non-integer element leaves that column at its default, 0 for
				// Column1 and 1 for Column2. Unrecognised children are ignored, and a repeated
				// element keeps the last value that parsed.
				switch (localName)
				{
					case TAG_COLUMN1:
						{
							int col = 0;
							if (!int.TryParse(childNode.InnerText, out col)) { break; }
							command.Column1 = col;
						}
						break;
					case TAG_COLUMN2:
						{
							int col = 0;
							if (int.TryParse(childNode.InnerText, out col))
							{ command.Column2 = col; }
						}
						break;
				}
			}
			return command;
		}

		public override void Write(XmlWriter writer, FormatCommandBase command)
		{
			SwapColumnsCommand cmd = command as SwapColumnsCommand;
			// Nothing is written for a null writer or for a command of another type.
			if (cmd == null || writer == null) { return; }

			writer.WriteStartElement(TAG_COLUMN1);
			writer.WriteString(cmd.Column1.ToString());
			writer.WriteEndElement();

			writer.WriteStartElement(TAG_COLUMN2);
			writer.WriteString(cmd.Column2.ToString());
			writer.WriteEndElement();
		}

		public override Type CommandType
		{
			get
			{
				return typeof(SwapColumnsCommand);
			}
		}
		#endregion

		#region XML element and attribute names
		private const string TAG_COLUMN1 = "Column1";
		private const string TAG_COLUMN2 = "Column2";
		#endregion

	}
}
