/*
 * Converts a SwapColumnsCommand to and from XML, with each position in its own child element
 * holding the zero-based value.
 */
using System;
using System.Xml;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class SwapColumnsCommandXmlAdapter
		: FormatCommandXmlAdapterBase
	{
		public override FormatCommandBase Read(XmlNode node)
		{
			if (null == node)
			{
				return null;
			}

			var command = new SwapColumnsCommand();

			// The two children are read independently, so a missing or unparsable one keeps the
			// new command's default (0 for Column1, 1 for Column2). Elements with other names are
			// ignored.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				string childName = childNode.LocalName;
				switch (childName)
				{
					case TAG_COLUMN1:
						var val = 0;
						if(Int32.TryParse(childNode.InnerText,out val))
						{
							command.Column1 = val;
						}
						break;
					case TAG_COLUMN2:
						var val2 = 0;
						if (Int32.TryParse(childNode.InnerText, out val2))
						{
							command.Column2 = val2;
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
			var swapColumnsCommand = command as SwapColumnsCommand;
			if (null == swapColumnsCommand || null == writer)
			{
				return;
			}

			// Column1 is written before Column2; Read matches by name and does not depend on that
			// order.
			writer.WriteStartElement(TAG_COLUMN1);
			writer.WriteString(swapColumnsCommand.Column1.ToString());
			writer.WriteEndElement();

			writer.WriteStartElement(TAG_COLUMN2);
			writer.WriteString(swapColumnsCommand.Column2.ToString());
			writer.WriteEndElement();
		}

		public override Type CommandType { get { return typeof(SwapColumnsCommand); } }

		private const string TAG_COLUMN1 = "Column1";
		private const string TAG_COLUMN2 = "Column2";
	}
}
