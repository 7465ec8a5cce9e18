/*
 * Produces PolygonOfTrees render handlers for TrimBIM output under the "PolygonOfTrees" type.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Beldalio.Core.PresentAs
{
	internal class TrimBIMPolygonOfTreesRenderHandlerFactory : IRenderHandlerFactory
	{
		public string RenderHandlerType
		{
			get { return "PolygonOfTrees"; }
		}

		public string RenderHandlerDescription
		{
			get { return "PolygonOfTrees Factory"; }
		}

		public IRenderHandler CreateRenderHandler()
		{
			return new TrimBIMPolygonOfTreesRenderHandler();
		}
	}
}
