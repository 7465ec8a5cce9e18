using System;

using Cyvovo.Core.UI.ObjectRenderSystem;

using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
    public class GeoSuiteBoreholeSymbolHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        public GeoSuiteBoreholeSymbolHandlerFactory()
        {
            m_BoreHoleDrawingAttribute = null;
        }

        /// <summary>
        /// Disposes the drawing attributes, if they are disposable.
        /// </summary>
        private void DisposeInternal()
        {
            GeoSuiteBoreholeDrawingAttributes attributes = m_BoreHoleDrawingAttribute;
            // Null when DefaultDrawingAttributes was never read; then there is nothing to release.
            if (null != attributes)
            {
                // The attributes are released only when their type implements IDisposable.
                IDisposable disposable = attributes as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Creates an instance of the render handler.
        /// </summary>
        public virtual IRenderHandler CreateRenderHandler()
        {
            // Each call returns a new handler; none is shared.
            return new GeoSuiteBoreholeSymbolRenderHandler();
        }

        /// <summary>
        /// Gets the (literal) type of the render handler.
        /// </summary>
        virtual public string RenderHandlerType
        {
            get { return "BoreholeSymbol"; }
        }

        /// <summary>
        /// Gets the description of the type of the render handler.
        /// </summary>
        virtual public string RenderHandlerDescription
        {
            get { return "GeoSuite BoreHole Render Handler Factory"; }
        }

        /// <summary>
        /// Gets the default drawing attributes for the render handler.
        /// </summary>
        virtual public DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Created on first read only; every later read returns this same instance, so
                // changes made through it carry over to later reads.
                if (null == m_BoreHoleDrawingAttribute)
                {
                    m_BoreHoleDrawingAttribute = new GeoSuiteBoreholeDrawingAttributes();
                }

                return m_BoreHoleDrawingAttribute;
            }
        }

        /// <summary>
        /// Disposes the internal data.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            // Do cleanup...
            if (bDisposing)
            {
                // The attributes are released only on explicit disposal, not on a finalizer path,
                // where they may already be finalized.
                DisposeInternal();
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            // Cleanup is already done, so no finalizer needs to run for this object.
            System.GC.SuppressFinalize(this);
        }

        #endregion

        GeoSuiteBoreholeDrawingAttributes m_BoreHoleDrawingAttribute;
    }
}
