/*
 * Produces alignment render handlers for TrimBIM output under the "Alignment" type, together with
 * shared default drawing attributes.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Beldalio.Core.PresentAs
{
	internal class TrimBIMAlignmentRenderHandlerFactory : IRenderHandlerFactory
	{

		private Cyvovo.Beldalio.Core.UI.AlignmentDrawingAttrs m_DefaultDrawingAttribute;

		public TrimBIMAlignmentRenderHandlerFactory()
		{
			m_DefaultDrawingAttribute = null;
		}

		public virtual IRenderHandler CreateRenderHandler()
		{
			return new TrimBIMAlignmentRenderHandler();
		}

		public virtual string RenderHandlerType
		{
			get
			{
				return "Alignment";
			}
		}

		public virtual string RenderHandlerDescription
		{
			get
			{
				return "Default Alignment Render Handler for TrimBIM";
			}
		}

		/// <summary>
		/// Created lazily on the first read, then the same instance is returned on every later read
		/// from this factory.
		/// </summary>
		public virtual DrawingAttributes DefaultDrawingAttributes
		{
			get
			{
				if (m_DefaultDrawingAttribute == null)
				{
					m_DefaultDrawingAttribute = new Cyvovo.Beldalio.Core.UI.AlignmentDrawingAttrs();
				}
				return m_DefaultDrawingAttribute;
			}
		}
	}
}
