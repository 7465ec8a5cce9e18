/*
 * Produces borehole symbol render handlers for TrimBIM output under the "BoreholeSymbol" type.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Beldalio.Core.PresentAs
{
	internal class TrimBIMBoreholeSymbolRenderHandlerFactory : IRenderHandlerFactory
	{
		public virtual IRenderHandler CreateRenderHandler()
		{
			return new TrimBIMBoreholeSymbolRenderHandler();
		}

		public virtual string RenderHandlerType
		{
			get
			{
				return "BoreholeSymbol";
			}
		}

		public virtual string RenderHandlerDescription
		{
			get
			{
				return "Default Borehole Render Handler for TrimBIM";
			}
		}

		/// <summary>
		/// No default attributes: callers get null from this property.
		/// </summary>
		public virtual DrawingAttributes DefaultDrawingAttributes
		{
			get
			{
				return null;
			}
		}
	}
}
