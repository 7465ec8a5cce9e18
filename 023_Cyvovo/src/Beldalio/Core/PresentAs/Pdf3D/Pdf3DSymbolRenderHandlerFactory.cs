using System;
using Cyvovo.Core.UI.ObjectRenderSystem;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Beldalio.Core.PresentAs.Pdf3D
{
    public class Pdf3DSymbolRenderHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        /// <summary>
        /// Symbols use text attributes as their defaults; the same instance is returned on every
        /// DefaultDrawingAttributes call.
        /// </summary>
        protected Cyvovo.Beldalio.Core.UI.TextDrawingAttrs m_defAttr;

        public Pdf3DSymbolRenderHandlerFactory()
        {
            m_defAttr = new Cyvovo.Beldalio.Core.UI.TextDrawingAttrs();
        }

        #region IRenderHandlerFactory Members

        
        public virtual IRenderHandler CreateRenderHandler()
        {
            // No caching: every call yields a separate handler that Dispose on this factory does
            // not touch.
            return new Pdf3DSymbolRenderHandler();
        }

            
        public virtual string RenderHandlerType
        {
            get { return "Symbol"; }
        }

            
        public virtual string RenderHandlerDescription
        {
            get { return "Default Symbol Render Handler for Pdf3D"; }
        }

            
        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get { return m_defAttr; }
        }

        #endregion


        #region IDisposable Members


        // Dispose pattern according to http://msdn.microsoft.com/en-us/library/b1yfkh5e.aspx
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // disposing is true from Dispose(); an attributes object that does not implement
            // IDisposable is simply left alone.
            if(disposing)
            {
                //Dispose managed ressources
                IDisposable l_asIDisposable = m_defAttr as IDisposable;
                if(l_asIDisposable != null)
                    l_asIDisposable.Dispose();
            }
            else
            {
                IDisposable l_asIDisposable = m_defAttr as IDisposable;
                if(l_asIDisposable != null)
                    l_asIDisposable.Dispose();
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Prevents a finalizer from running again for an object already cleaned up.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
