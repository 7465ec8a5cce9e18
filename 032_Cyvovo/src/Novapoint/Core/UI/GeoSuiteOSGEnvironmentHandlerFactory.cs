using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{

    /// <summary>
    /// Factory class for the predefined render handler
    /// </summary>
    public class GeoSuiteOSGEnvironmentHandlerFactory : IRenderHandlerFactory, System.IDisposable
    {
        /// <summary>
        /// Stays null until DefaultDrawingAttributes is first read; Dispose sets it back to null.
        /// </summary>
        private GeoSuiteEnvironmentDrawingAttributes m_EnvironmentDrawingAttribute;
        public GeoSuiteOSGEnvironmentHandlerFactory()
        {
            m_EnvironmentDrawingAttribute = null;
        }

        #region IRenderHandlerFactory Members

        /// <summary>
        /// Creates a new render handler for the predefined object type
        /// </summary>
        public virtual IRenderHandler CreateRenderHandler()
        {
            // Each call builds a separate handler that the factory keeps no reference to, so
            // Dispose does not reach it.
            return new GeoSuiteOSGEnvironmentHandler();
        }

        /// <summary>
        /// Gets the predefined object type.
        /// </summary>
        /// <value>The type of the render handler.</value>
        public virtual string RenderHandlerType
        {
            get
            {
                return "Environment";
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
                return "GeoSuite Environment Render Handler Factory";
            }
        }

        /// <summary>
        /// Gets the default drawing attributes for this kind of render handler.
        /// </summary>
        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // No attributes exist until they are asked for, and every later read returns the
                // same instance.
                if (null == (m_EnvironmentDrawingAttribute))
                    m_EnvironmentDrawingAttribute = new GeoSuiteEnvironmentDrawingAttributes();

                return m_EnvironmentDrawingAttribute;
            }
        }

        #endregion

        #region Dispose Pattern
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only an instance that implements IDisposable is disposed; either way the
                // reference is dropped below.
                if (null != (m_EnvironmentDrawingAttribute as System.IDisposable))
                    ((System.IDisposable)m_EnvironmentDrawingAttribute).Dispose();
                m_EnvironmentDrawingAttribute = null;
            }
            else
            {
                System.GC.SuppressFinalize(this);
            }
        }

        public void Dispose()
        {
            // Releases the attributes first, then removes this object from the finalization queue.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }

}
