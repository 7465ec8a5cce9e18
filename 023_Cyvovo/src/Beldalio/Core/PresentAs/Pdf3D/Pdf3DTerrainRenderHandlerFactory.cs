using System;
using Cyvovo.Core.UI.ObjectRenderSystem;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Beldalio.Core.PresentAs.Pdf3D
{
    public class Pdf3DTerrainRenderHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        /// <summary>
        /// Terrain defaults use surface drawing attributes; this one instance is shared by every
        /// DefaultDrawingAttributes caller.
        /// </summary>
        protected Cyvovo.Beldalio.Core.UI.SurfaceDrawingAttrs m_defAttr;

        public Pdf3DTerrainRenderHandlerFactory()
        {
            m_defAttr = new Cyvovo.Beldalio.Core.UI.SurfaceDrawingAttrs();
        }

        #region IRenderHandlerFactory Members


        public virtual IRenderHandler CreateRenderHandler()
        {
            // A new, untracked handler on each call; disposing the factory leaves it untouched.
            return new Pdf3DTerrainRenderHandler();
        }


        public virtual string RenderHandlerType
        {
            // The key is "TerrainOverlayed", not "Terrain", so anything matching on this text must
            // use that exact string.
            get { return "TerrainOverlayed"; }
        }


        public virtual string RenderHandlerDescription
        {
            get { return "Default Terrain Render Handler for Pdf3D"; }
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
            // True when reached through Dispose(); the attributes are disposed only when they
            // implement IDisposable.
            if (disposing)
            {
                //Dispose managed ressources
                IDisposable l_asIDisposable = m_defAttr as IDisposable;
                if (l_asIDisposable != null)
                    l_asIDisposable.Dispose();
            }
            else
            {
                IDisposable l_asIDisposable = m_defAttr as IDisposable;
                if (l_asIDisposable != null)
                    l_asIDisposable.Dispose();
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Tells the runtime to skip finalization for this object, as cleanup is already done.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
