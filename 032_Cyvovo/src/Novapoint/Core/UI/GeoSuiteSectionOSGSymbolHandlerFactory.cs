using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{

	/// <summary>
	/// Factory class for the predefined render handler
	/// </summary>
	public class GeoSuiteSectionOSGSymbolHandlerFactory : IRenderHandlerFactory, System.IDisposable
	{
		/// <summary>
		/// Uses the same attributes type as the borehole factory, but this factory keeps its own
		/// instance.
		/// </summary>
		private GeoSuiteBoreholeDrawingAttributes m_defaultDrawingAttribute;
		public GeoSuiteSectionOSGSymbolHandlerFactory()
		{
			m_defaultDrawingAttribute = null;
		}

		#region IRenderHandlerFactory Members

		/// <summary>
		/// Creates a new render handler for the predefined object type
		/// </summary>
		public virtual IRenderHandler CreateRenderHandler()
		{
			return new GeoSuiteSectionOSGSymbolHandler();
		}

		/// <summary>
		/// Gets the predefined object type.
		/// </summary>
		/// <value>The type of the render handler.</value>
		public virtual string RenderHandlerType
		{
			get
			{
				// "BoreholeSymbol" is a separate type from the "Borehole" type of the borehole
				// factory.
				return "BoreholeSymbol";
			}
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>The description.</value>
		public virtual string RenderHandlerDescription
		{
			get
			{
				return "GeoSuite OSG symbol Section Render Handler Factory";
			}
		}

		/// <summary>
		/// Gets the default drawing attributes for this kind of render handler.
		/// </summary>
		public virtual DrawingAttributes DefaultDrawingAttributes
		{
			get
			{
				// Created on the first read only; every later read returns this one instance until
				// Dispose.
				if (null == (m_defaultDrawingAttribute))
					m_defaultDrawingAttribute = new GeoSuiteBoreholeDrawingAttributes();

				return m_defaultDrawingAttribute;
			}
		}

		#endregion

		#region Dispose Pattern
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != (m_defaultDrawingAttribute as System.IDisposable))
					((System.IDisposable)m_defaultDrawingAttribute).Dispose();
				// Cleared so that repeated Dispose calls do nothing and the next read builds new
				// attributes.
				m_defaultDrawingAttribute = null;
			}
			else
			{
				System.GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// This instance is being disposed, related objects should also be dispose and referanse to nothing 
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		#endregion
	}

}
