/*
 * Reads and writes a TrimSpacesCommand, which has no settings. Read returns a new command whatever
 * the node holds, and Write emits nothing for any command.
 */
using System;
using System.Xml;

namespace Cyvovo.Core.IO
{
	public class TrimSpacesCommandXmlAdapter : FormatCommandXmlAdapterBase
	{
		#region FormatCommandXmlAdapterBase Members
		public override FormatCommandBase Read(XmlNode node)
		{
			if (node == null) { return null; }
			TrimSpacesCommand command = new TrimSpacesCommand();

			return command;
		}

		public override void Write(XmlWriter writer, FormatCommandBase command)
		{
			TrimSpacesCommand cmd = command as TrimSpacesCommand;
			if (cmd == null) { return; }
		}

		public override Type CommandType
		{
			get
			{
				return typeof(TrimSpacesCommand);
			}
		}
		#endregion

	}
}
