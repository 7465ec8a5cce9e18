/*
 * Registers the Dgn line-style render handler under the key "LineStyle". Each request gets a fresh
 * DgnLineStyleRenderHandler, and all requests share one LineStyleDrawingAttrs default built at
 * construction.
 */
using System;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public class DgnLineStyleRenderHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        protected LineStyleDrawingAttrs m_defAttr;

        public DgnLineStyleRenderHandlerFactory() => this.m_defAttr = new LineStyleDrawingAttrs();

        private void ReleaseDefaultAttributes()
        {
            if (!(this.m_defAttr is IDisposable defAttr))
                return;
            defAttr.Dispose();
        }

        private void DisposeManaged()
        {
            this.ReleaseDefaultAttributes();
        }

        public virtual IRenderHandler CreateRenderHandler() => (IRenderHandler)new DgnLineStyleRenderHandler();

        public virtual string RenderHandlerType => "LineStyle";

        public virtual string RenderHandlerDescription => "Default LineStyle Render Handler for Dgn";

        /// <summary>
        /// Returns the same instance on every call, so a caller that edits it changes the default
        /// that later callers see.
        /// </summary>
        public virtual DrawingAttributes DefaultDrawingAttributes => (DrawingAttributes)this.m_defAttr;

        protected virtual void Dispose(bool disposing)
        {
            // Both branches end in ReleaseDefaultAttributes, so the outcome is the same whether
            // this is reached from Dispose or with disposing false.
            if (disposing)
                this.DisposeManaged();
            else
                this.ReleaseDefaultAttributes();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize((object)this);
        }
    }
}
