/*
 * Line presenter that reports "Line" as its render handler class id and holds protected line
 * weight and style index fields. Its dispose overload routes true to DisposeManaged and false to
 * ReleaseUnmanaged.
 */
using System;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;
using System.Windows.Forms;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class DefaultOSGLinePresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        protected OdDb.LineWeight m_lineweight;

        protected int m_styleIndex;

        public override string RenderHandlerClassId
        {
            get { return "Line"; }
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
            // Suppressing finalization after Dispose(true) keeps a derived finalizer from running
            // the unmanaged path a second time.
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
