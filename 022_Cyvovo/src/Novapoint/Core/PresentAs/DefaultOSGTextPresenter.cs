/*
 * Text presenter that reports "Text" as its render handler class id. It holds a text style handle,
 * an index, a height, text drawing attributes and its own logger. Its dispose overload routes true
 * to DisposeManaged and false to ReleaseUnmanaged.
 */
using System;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class DefaultOSGTextPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        /// <summary>
        /// Native handle to a text style, kept as an IntPtr.
        /// </summary>
        protected IntPtr m_textStyleId;

        protected int m_index;

        /// <summary>
        /// Per-instance and protected, unlike the static loggers in the other presenters.
        /// </summary>
        protected log4net.ILog m_log;

        protected double m_height;

        protected TextDrawingAttrs m_drawingAttribute;
        
        public override string RenderHandlerClassId
        {
            get { return "Text"; }
        }

        #region Dispose
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeManaged();
            else
                ReleaseUnmanaged();
        }
        public void Dispose()
        {
            Dispose(true);
            // Runs after the managed path has completed, so a derived finalizer will not call the
            // unmanaged path afterwards.
            System.GC.SuppressFinalize(this);
        }
        #endregion

        private void ReleaseUnmanaged()
        {
        }

        private void DisposeManaged()
        {
        }
    }
}
