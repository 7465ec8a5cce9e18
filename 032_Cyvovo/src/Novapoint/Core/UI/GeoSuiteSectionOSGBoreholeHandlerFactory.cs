/*
 * Supplies the render system with borehole section handlers: CreateRenderHandler builds a new
 * GeoSuiteSectionOSGBoreholeHandler on each call, and DefaultDrawingAttributes returns one
 * GeoSuiteBoreholeDrawingAttributes object that is created lazily and shared by all callers.
 * Dispose releases that object and clears the field, so a read after disposal creates a new
 * default.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint;
using Cyvovo.Core;

namespace Cyvovo.Novapoint.Core.UI
{
    public class GeoSuiteSectionOSGBoreholeHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        /// <summary>
        /// Owned by this factory; null until first read of DefaultDrawingAttributes and again after
        /// Dispose.
        /// </summary>
        private GeoSuiteBoreholeDrawingAttributes m_defaultDrawingAttribute;

        public GeoSuiteSectionOSGBoreholeHandlerFactory()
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
                // Clearing the reference means the next DefaultDrawingAttributes read builds a new
                // object instead of returning the one just disposed.
                m_defaultDrawingAttribute = null;
            }
        }

        #region IRenderHandlerFactory Members

        /// <summary>
        /// Each call yields an independent handler; none are cached or disposed here.
        /// </summary>
        public virtual IRenderHandler CreateRenderHandler()
        {
            return new GeoSuiteSectionOSGBoreholeHandler();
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
                return "GeoSuite OSG borehole Section Render Handler Factory";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Lazy creation: the first read allocates the defaults and later reads reuse them.
                if (null == m_defaultDrawingAttribute)
                {
                    m_defaultDrawingAttribute = new GeoSuiteBoreholeDrawingAttributes();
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
            // The owned attributes are released by Dispose(true), and no finalizer is declared, so
            // finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
