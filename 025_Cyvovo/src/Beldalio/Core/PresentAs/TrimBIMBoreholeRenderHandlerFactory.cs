/*
 * Produces borehole render handlers for TrimBIM output under the "Borehole" type, with lazily
 * created default line drawing attributes.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
	internal class TrimBIMBoreholeRenderHandlerFactory : IRenderHandlerFactory
	{

		private LineDrawingAttrs m_DefaultDrawingAttribute;

		public TrimBIMBoreholeRenderHandlerFactory()
		{
			m_DefaultDrawingAttribute = null;
		}

		public virtual IRenderHandler CreateRenderHandler()
		{
			return new TrimBIMBoreholeRenderHandler();
		}

		public virtual string RenderHandlerType
		{
			get
			{
				return "Borehole";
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
		/// Created once on the first read, then the same object is returned on every later read.
		/// </summary>
		public virtual DrawingAttributes DefaultDrawingAttributes
		{
			get
			{
				if (m_DefaultDrawingAttribute == null)
				{
					m_DefaultDrawingAttribute = new LineDrawingAttrs();
				}
				return m_DefaultDrawingAttribute;
			}
		}
	}
}
