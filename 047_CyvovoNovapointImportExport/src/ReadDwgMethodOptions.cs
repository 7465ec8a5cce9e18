using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.ImportExport
{
	/// <summary>
	/// The options of the DWG read tool (<see cref="ReadDwgTool"/>). It holds no settings of its own: the DWG
	/// reader's settings are its <see cref="ReadOptions"/>.
	/// </summary>
	public class ReadDwgMethodOptions : ToolOptions
	{
		/// <summary>
		/// There are no settings to set back.
		/// </summary>
		public override void Reset()
		{
		}
	}
}
