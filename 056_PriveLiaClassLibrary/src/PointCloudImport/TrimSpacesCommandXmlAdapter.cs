/*
 * Maps a TrimSpacesCommand to and from XML. Read returns a new command for any non-null node
 * without looking at its children, and Write emits nothing.
 */
using System;
using System.Xml;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class TrimSpacesCommandXmlAdapter
		: FormatCommandXmlAdapterBase
	{
		public override FormatCommandBase Read(XmlNode node)
		{
			if (null == node)
			{
				return null;
			}

			return new TrimSpacesCommand();
		}

		public override void Write(XmlWriter writer, FormatCommandBase command)
		{
			var trimSpacesCommand = command as TrimSpacesCommand;
			if (null == trimSpacesCommand)
			{
				return;
			}
		}

		public override Type CommandType { get { return typeof(TrimSpacesCommand); } }
	}
}
