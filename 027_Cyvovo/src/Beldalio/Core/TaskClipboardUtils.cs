/*
 * Puts task XML on the Windows clipboard under a custom format name and reads it back; GetTaskXml
 * returns null when nothing is stored in that format or the stored data is not a string.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
	internal static class TaskClipboardUtils
	{
		public const string Format = "BeldalioTaskXML";

		public static void AddTaskXml(string taskXml)
		{
			if (null == taskXml)
			{
				throw new ArgumentNullException("taskXml");
			}
			Clipboard.SetData(Format, taskXml);
		}

		public static bool ContainsTaskXml()
		{
			return Clipboard.ContainsData(Format);
		}

		public static string GetTaskXml()
		{
			return Clipboard.GetData(Format) as string;

		}
	}
}
