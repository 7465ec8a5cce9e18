/*
 * Point presenter that reports "Point" as its render handler class id and keeps a private radius.
 * Disposal uses the usual pattern: Dispose(true), then SuppressFinalize.
 */
using System;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class DefaultOSGPointPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        private double m_radius;

        public override string RenderHandlerClassId
        {
            get { return "Point"; }
        }

        #region Dispose
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }
        public void Dispose()
        {
            // The virtual overload runs first, so a subclass's cleanup completes before
            // finalization is suppressed.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
