using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.PresentAs.Terrain;

namespace Cyvovo.Novapoint.Core.PresentAs
{
	/// <summary>
	/// Factory class for creating a terrain render handler
	/// </summary>
	class TrimBIMTerrainRenderHandlerFactory : IRenderHandlerFactory
	{
		/// <summary>
		/// Created on first use of DefaultDrawingAttributes and shared by later reads.
		/// </summary>
		private TerrainDrawingAttrs m_DefaultDrawingAttribute;

		/// <summary>
		///  Constructor
		/// </summary>
		public TrimBIMTerrainRenderHandlerFactory()
		{
			m_DefaultDrawingAttribute = null;
		}

		/// <summary>
		/// Create terrain render handler
		/// </summary>
		/// <returns>terrain render handler</returns>
		public virtual IRenderHandler CreateRenderHandler()
        {
			// Each call returns a new terrain handler.
			return new TrimBIMTerrainRenderHandler();
		}

		/// <summary>
		/// Render handler type
		/// </summary>
		public virtual string RenderHandlerType
		{
			get {
				// Type key used to select this factory; it must match the type name used by
				// terrain objects.
				return "TerrainOverlayed";
			}
		}



		/// <summary>
		///	Render handler descrption
		/// </summary>
		public virtual string RenderHandlerDescription
		{
			get {
				return "Default Terrain Render Handler for TrimBIM";
			}
		}
		
		/// <summary>
		/// The default terrain drawing attribute
		/// </summary>
		public virtual DrawingAttributes DefaultDrawingAttributes
		{
			get {
				// Lazy creation; repeated reads return the same instance, so changes to it persist
				// for this factory.
				if (m_DefaultDrawingAttribute == null)
                {
					m_DefaultDrawingAttribute = new TerrainDrawingAttrs();
				}
				return m_DefaultDrawingAttribute;
			}
		}
	}
}
