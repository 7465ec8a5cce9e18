using System;
using Cyvovo.Core.UI.ObjectRenderSystem;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Beldalio.Core.PresentAs.Pdf3D
{
    public class Pdf3DPolygonOfTreesRenderHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        /// <summary>
        /// Protected, so a derived class may replace or clear it; the DefaultDrawingAttributes
        /// getter copes with the cleared case.
        /// </summary>
        protected Cyvovo.Beldalio.Core.UI.PolygonOfTreesDrawingAttrs m_defAttr;

        public Pdf3DPolygonOfTreesRenderHandlerFactory()
        {
            m_defAttr = new Cyvovo.Beldalio.Core.UI.PolygonOfTreesDrawingAttrs();
        }

        #region IRenderHandlerFactory Members

        
        public virtual IRenderHandler CreateRenderHandler()
        {
            // A new handler per call; the factory keeps no reference to it, so its lifetime is the
            // caller's.
            return new Pdf3DPolygonOfTreesRenderHandler();
        }

            
        public virtual string RenderHandlerType
        {
            get { return "PolygonOfTrees"; }
        }

            
        public virtual string RenderHandlerDescription
        {
            get { return "Default Polygon of Trees Render Handler for Pdf3D"; }
        }

            
        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get 
            {
                // Guards against a null field, for example set by a derived class, by building a
                // fresh default object instead of returning null.
                if (null == m_defAttr)
                    m_defAttr = new Cyvovo.Beldalio.Core.UI.PolygonOfTreesDrawingAttrs();
                return m_defAttr; 
            }
        }

        #endregion


        #region IDisposable Members


        // Dispose pattern according to http://msdn.microsoft.com/en-us/library/b1yfkh5e.aspx
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                //Dispose managed ressources
                Cyvovo.Beldalio.Core.UI.PolygonOfTreesDrawingAttrs l_asIDisposable = m_defAttr;
                // Only null is skipped here; the explicit cast below throws InvalidCastException
                // if the object does not implement IDisposable.
                if (null != l_asIDisposable)
                    ((IDisposable)l_asIDisposable).Dispose();
            }
            else
            {
                Cyvovo.Beldalio.Core.UI.PolygonOfTreesDrawingAttrs l_asIDisposable = m_defAttr;
                if (null != l_asIDisposable)
                    ((IDisposable)l_asIDisposable).Dispose();
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Keeps a finalizer from running for this object after the explicit cleanup above.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
