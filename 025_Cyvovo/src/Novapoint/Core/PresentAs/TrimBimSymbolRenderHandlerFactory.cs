using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
	/// <summary>
	/// Factory class for symbol render handler
	/// </summary>
	class TrimBIMSymbolRenderHandlerFactory : IRenderHandlerFactory
	{
		/// <summary>
		/// Created on first use of DefaultDrawingAttributes, then the same instance is returned
		/// every time.
		/// </summary>
		private SymbolDrawingAttrs m_DefaultDrawingAttribute;

		/// <summary>
		///  Constructor
		/// </summary>
		public TrimBIMSymbolRenderHandlerFactory()
		{
			m_DefaultDrawingAttribute = null;
		}

		/// <summary>
		/// Create symbol render handler
		/// </summary>
		/// <returns>symbol render handler</returns>
		public virtual IRenderHandler CreateRenderHandler()
        {
			// Each call returns a new handler; none are shared.
			return new TrimBIMSymbolRenderHandler();
		}

		/// <summary>
		/// Render handler type
		/// </summary>
		public virtual string RenderHandlerType
		{
			get {
				// Type key used to select this factory; changing it alters which objects get this
				// handler.
				return "Symbol";
			}
		}



		/// <summary>
		///	Render handler descrption
		/// </summary>
		public virtual string RenderHandlerDescription
		{
			get {
				return "Default Symbol Render Handler for TrimBIM";
			}
		}
		
		/// <summary>
		/// The default symbol drawing attribute
		/// </summary>
		public virtual DrawingAttributes DefaultDrawingAttributes
		{
			get {
				// Lazy creation; repeated reads return the same instance, so changes to it persist
				// for this factory.
				if (m_DefaultDrawingAttribute == null)
                {
					m_DefaultDrawingAttribute = new SymbolDrawingAttrs();
				}
				return m_DefaultDrawingAttribute;
			}
		}
	}
}
