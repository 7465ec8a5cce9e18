using Cyvovo.Core.IO;
using Cyvovo.Beldalio;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
	/// <summary>
	/// Implementation of the Tunnel tool.
	/// </summary>	
	public class TunnelTool : RoadReferencedToolBase
	{
		/// <summary>
		/// Creates a new Tunnel tool.
		/// </summary>
		public TunnelTool()
		{
		}

		/// <summary>
		/// Creates the task serializer used by this tool.
		/// </summary>
		/// <returns>The task serializer.</returns>
		protected override TaskSerializerBase CreateTaskSerializer()
		{
			// Gives tunnel tasks their own serializer type, so tunnel settings are saved and
			// restored separately from slope surface tasks.
			return new TunnelTaskSerializer();
		}
	}
}
