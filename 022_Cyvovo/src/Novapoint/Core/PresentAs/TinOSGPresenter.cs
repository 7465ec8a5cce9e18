/*
 * Presenter registered under the class id "TIN" that holds two native layer handles, one for
 * arrows and one for labels. Both cleanup methods are empty, so Dispose only suppresses
 * finalization.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class TinOSGPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        public override string RenderHandlerClassId { get { return "TIN"; } }        

        protected IntPtr m_arrowLayer;
        protected IntPtr m_labelLayer;

        private void _Dispose()
        {
        }

        private void DisposeMethod()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                this.DisposeMethod();
            else
                this._Dispose();
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Stops a finalizer from running once Dispose has been called.
            GC.SuppressFinalize(this);
        }
    }
}
