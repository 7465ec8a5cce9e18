/*
 * Creates a tool whose base receives a fresh ReadDwgMethodOptions, and exposes those options as
 * that type.
 */
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.ImportExport
{
	public class ReadDwgTool : ToolBase
	{
		public ReadDwgTool() : base(true, new ReadDwgMethodOptions())
		{
		}

		new public ReadDwgMethodOptions Options
		{
			get { return (ReadDwgMethodOptions)base.Options; }
		}
	}
}
