/*
 * Produces line-style render handlers for TrimBIM output under the "Line" type, with lazily
 * created default line-style attributes.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
	internal class TrimBIMLineStyleRenderHandlerFactory : IRenderHandlerFactory
	{

		private LineStyleDrawingAttrs m_DefaultDrawingAttribute;

		public TrimBIMLineStyleRenderHandlerFactory()
		{
			m_DefaultDrawingAttribute = null;
		}

		public virtual IRenderHandler CreateRenderHandler()
		{
			return new TrimBIMLineStyleRenderHandler();
		}

		public virtual string RenderHandlerType
		{
			get
			{
				return "Line";
			}
		}

		public virtual string RenderHandlerDescription
		{
			get
			{
				return "Default Line Render Handler for TrimBIM";
			}
		}

		/// <summary>
		/// Created on the first read and reused by later reads, so every caller shares one
		/// attributes object.
		/// </summary>
		public virtual DrawingAttributes DefaultDrawingAttributes
		{
			get
			{
				if (m_DefaultDrawingAttribute == null)
				{
					m_DefaultDrawingAttribute = new LineStyleDrawingAttrs();
				}
				return m_DefaultDrawingAttribute;
			}
		}
	}
}
