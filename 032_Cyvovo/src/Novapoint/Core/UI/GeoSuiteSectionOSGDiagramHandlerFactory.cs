/*
 * Supplies the render system with borehole diagram handlers: each CreateRenderHandler call returns
 * a new GeoSuiteSectionOSGDiagramHandler, while DefaultDrawingAttributes lazily creates and then
 * reuses a single GeoSuiteDiagramDrawingAttributes object. Dispose disposes that object if it
 * implements IDisposable and resets the field to null, so the defaults can be rebuilt on a later
 * read.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint;

namespace Cyvovo.Novapoint.Core.UI
{
    public class GeoSuiteSectionOSGDiagramHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        /// <summary>
        /// Single shared default for diagram drawing; created by the DefaultDrawingAttributes
        /// getter and dropped by Dispose.
        /// </summary>
        private GeoSuiteDiagramDrawingAttributes m_defaultDrawingAttribute;

        public GeoSuiteSectionOSGDiagramHandlerFactory()
        {
            m_defaultDrawingAttribute = null;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                IDisposable resourceToDispose;

                // Free any other managed objects here.
                // Object dispose
                if (null != m_defaultDrawingAttribute)
                {
                    resourceToDispose = m_defaultDrawingAttribute as IDisposable;
                    if (null != resourceToDispose)
                    {
                        resourceToDispose.Dispose();
                    }
                }
                // Without this reset, a later DefaultDrawingAttributes read would hand out the
                // disposed object.
                m_defaultDrawingAttribute = null;
            }
        }

        #region IRenderHandlerFactory Members

        /// <summary>
        /// No handler is cached, so two calls give two separate handlers owned by their callers.
        /// </summary>
        public virtual IRenderHandler CreateRenderHandler()
        {
            return new GeoSuiteSectionOSGDiagramHandler();
        }

        public virtual string RenderHandlerType
        {
            get
            {
                return "BoreholeDiagram";
            }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "GeoSuite OSG borehole diagram Section Render Handler Factory";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                if (null == m_defaultDrawingAttribute)
                {
                    // Allocated only when first needed; every later read returns this same
                    // instance until Dispose clears it.
                    m_defaultDrawingAttribute = new GeoSuiteDiagramDrawingAttributes();
                }
                return m_defaultDrawingAttribute;
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Dispose(true) has already freed the owned attributes and no finalizer is declared,
            // so finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
