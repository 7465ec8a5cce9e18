/*
 * Solid presenter that reports "Solid" as its render handler class id. It has no fields of its
 * own, and disposal calls the virtual overload with true before suppressing finalization.
 */
using System;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class DefaultOSGSolidPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        public override string RenderHandlerClassId
        {
            get { return "Solid"; }
        }

        #region Dispose
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }
        public void Dispose()
        {
            // Subclasses put their cleanup in the protected overload; this entry point always
            // passes true.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
