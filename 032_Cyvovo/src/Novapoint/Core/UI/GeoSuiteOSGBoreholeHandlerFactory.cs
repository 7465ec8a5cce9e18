using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{

	/// <summary>
	/// Factory class for the predefined render handler
	/// </summary>
	public class GeoSuiteOSGBoreholeHandlerFactory : IRenderHandlerFactory, System.IDisposable
	{
		private GeoSuiteBoreholeDrawingAttributes m_BoreHoleDrawingAttribute;
		public GeoSuiteOSGBoreholeHandlerFactory()
		{
			m_BoreHoleDrawingAttribute = null;
		}

		#region IRenderHandlerFactory Members

		/// <summary>
		/// Creates a new render handler for the predefined object type
		/// </summary>
		public virtual IRenderHandler CreateRenderHandler()
		{
			return new GeoSuiteOSGBoreholeHandler();
		}

		/// <summary>
		/// Gets the predefined object type.
		/// </summary>
		/// <value>The type of the render handler.</value>
		public virtual string RenderHandlerType
		{
			get
			{
				return "Borehole";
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
				return "GeoSuite BoreHole Render Handler Factory";
			}
		}

		/// <summary>
		/// Gets the default drawing attributes for this kind of render handler.
		/// </summary>
		public virtual DrawingAttributes DefaultDrawingAttributes
		{
			get
			{
				// The attributes are built on the first read, and the same instance is returned on
				// every later read until Dispose clears the field.
				if (null == (m_BoreHoleDrawingAttribute))
					m_BoreHoleDrawingAttribute = new GeoSuiteBoreholeDrawingAttributes();

				return m_BoreHoleDrawingAttribute;
			}
		}

		#endregion

		#region Dispose Pattern
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The attributes are disposed only if the instance implements IDisposable;
				// otherwise the field is just cleared.
				if (null != (m_BoreHoleDrawingAttribute as System.IDisposable))
					((System.IDisposable)m_BoreHoleDrawingAttribute).Dispose();
				// Clearing the field makes a repeated Dispose do nothing and lets a later read
				// build fresh attributes.
				m_BoreHoleDrawingAttribute = null;
			}
			else
			{
				System.GC.SuppressFinalize(this);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		#endregion
	}

}
