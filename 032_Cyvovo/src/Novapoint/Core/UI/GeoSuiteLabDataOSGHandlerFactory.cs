/*
 * Supplies the render system with lab data handlers: each CreateRenderHandler call builds a new
 * GeoSuiteLabDataOSGRenderHandler, while DefaultDrawingAttributes hands out one shared
 * GeoSuiteLabDataOSGDrawingAttributes object, created on first read. The factory owns that
 * attributes object, so Dispose releases it when it implements IDisposable.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint;

namespace Cyvovo.Novapoint.Core.UI
{
    public class GeoSuiteLabDataOSGHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        /// <summary>
        /// Stays null until DefaultDrawingAttributes is first read; every later read returns this
        /// same instance, so a change made through it is seen by all callers.
        /// </summary>
        private GeoSuiteLabDataOSGDrawingAttributes m_labDataDrawingAttribute;

        public GeoSuiteLabDataOSGHandlerFactory()
        {
            m_labDataDrawingAttribute = null;
        }

        /// <summary>
        /// The as cast disposes the attributes only if their class implements IDisposable, and the
        /// null check skips the case where the defaults were never read.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                IDisposable resourceToDispose;

                // Free any other managed objects here.
                // Object dispose
                if (null != m_labDataDrawingAttribute)
                {
                    resourceToDispose = m_labDataDrawingAttribute as IDisposable;
                    if (null != resourceToDispose)
                    {
                        resourceToDispose.Dispose();
                    }
                }
            }
        }

        #region IRenderHandlerFactory Members

        /// <summary>
        /// A fresh handler per call; the factory keeps no reference to it, so the caller owns the
        /// handler.
        /// </summary>
        public virtual IRenderHandler CreateRenderHandler()
        {
            return new GeoSuiteLabDataOSGRenderHandler();
        }

        public virtual string RenderHandlerType
        {
            get
            {
                return "LabData";
            }
        }

        public virtual string RenderHandlerName
        {
            get
            {
                return "GeoSuiteLabDataOSGHandlerFactory";
            }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "GeoSuite Lab Data Render Handler Factory";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Built on first request, so a factory whose defaults are never read never
                // allocates them.
                if (null == m_labDataDrawingAttribute)
                {
                    m_labDataDrawingAttribute = new GeoSuiteLabDataOSGDrawingAttributes();
                }
                return m_labDataDrawingAttribute;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Dispose(true) has already released the owned attributes, and the class declares no
            // finalizer, so finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
