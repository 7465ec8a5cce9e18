/*
 * Supplies the Pdf3D alignment render handler: each CreateRenderHandler call returns a new
 * handler, while the type key, description and default drawing attributes stay fixed for the
 * factory's life. The attributes object is built once in the constructor, handed out by
 * DefaultDrawingAttributes and released by Dispose.
 */
using System;
using Cyvovo.Core.UI.ObjectRenderSystem;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Cyvovo.Beldalio.Core.PresentAs.Pdf3D
{
    public class Pdf3DAlignmentRenderHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        /// <summary>
        /// The one attributes object this factory owns; DefaultDrawingAttributes returns this same
        /// field on every call.
        /// </summary>
        protected Cyvovo.Beldalio.Core.UI.AlignmentDrawingAttrs m_defAttr;

        public Pdf3DAlignmentRenderHandlerFactory()
        {
            m_defAttr = new Cyvovo.Beldalio.Core.UI.AlignmentDrawingAttrs();
        }


        #region IRenderHandlerFactory Members

        public virtual IRenderHandler CreateRenderHandler()
        {
            // A fresh handler on each call; none is kept, so Dispose on the factory never reaches
            // the handlers it made.
            return new Pdf3DAlignmentRenderHandler();
        }

        public virtual string RenderHandlerType
        {
            get { return "Alignment"; }
        }

        public virtual string RenderHandlerDescription
        {
            get { return "Alignment Render Handler for Pdf3D"; }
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
            // disposing is true when reached through Dispose(); the attributes are released only
            // if they implement IDisposable, otherwise nothing happens.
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
            // Stops the runtime from running a finalizer for this object once cleanup has already
            // been done.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
