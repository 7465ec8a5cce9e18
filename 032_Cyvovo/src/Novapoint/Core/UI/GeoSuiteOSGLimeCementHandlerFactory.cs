using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{

	/// <summary>
	/// Factory class for the predefined render handler
	/// </summary>
	public class GeoSuiteOSGLimeCementHandlerFactory : IRenderHandlerFactory, System.IDisposable
	{
		private GeoSuiteLimeCementDrawingAttributes m_LimeCementDrawingAttribute;
		public GeoSuiteOSGLimeCementHandlerFactory()
		{
			m_LimeCementDrawingAttribute = null;
		}

		#region IRenderHandlerFactory Members

		/// <summary>
		/// Creates a new render handler for the predefined object type
		/// </summary>
		public virtual IRenderHandler CreateRenderHandler()
		{
			return new GeoSuiteOSGLimeCementHandler();
		}

		/// <summary>
		/// Gets the predefined object type.
		/// </summary>
		/// <value>The type of the render handler.</value>
		public virtual string RenderHandlerType
		{
			get
			{
				// The type name is "LimeCementPile", not "LimeCement" as in the class name.
				return "LimeCementPile";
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
				return "GeoSuite LimeCementPile Render Handler Factory";
			}
		}

		/// <summary>
		/// Gets the default drawing attributes for this kind of render handler.
		/// </summary>
		public virtual DrawingAttributes DefaultDrawingAttributes
		{
			get
			{
				// Built once on the first read and reused; after Dispose, the next read creates a
				// new instance.
				if (null == (m_LimeCementDrawingAttribute))
					m_LimeCementDrawingAttribute = new GeoSuiteLimeCementDrawingAttributes();

				return m_LimeCementDrawingAttribute;
			}
		}

		#endregion

		#region Dispose Pattern
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != (m_LimeCementDrawingAttribute as System.IDisposable))
					((System.IDisposable)m_LimeCementDrawingAttribute).Dispose();
				// Dropping the reference means a second Dispose call finds null and disposes
				// nothing.
				m_LimeCementDrawingAttribute = null;
			}
			else
			{
				System.GC.SuppressFinalize(this);
			}
		}

		public void Dispose()
		{
			// Dispose(true) releases the attributes before finalization is suppressed.
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		#endregion
	}

}
