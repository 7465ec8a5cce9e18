/*
 * Provides the Dgn pattern render handler under the type key "PatternStyle", not "Pattern". A new
 * DgnPatternRenderHandler is made per call, and one PatternStyleDrawingAttrs default lasts for the
 * factory's lifetime.
 */
using System;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public class DgnPatternRenderHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        protected PatternStyleDrawingAttrs m_defAttr;

        public DgnPatternRenderHandlerFactory() => this.m_defAttr = new PatternStyleDrawingAttrs();

        private void ReleaseDefaultAttributes()
        {
            // Release is skipped when the attributes are null or not IDisposable. The field keeps
            // its reference afterwards, so DefaultDrawingAttributes still returns the released
            // object.
            if (!(this.m_defAttr is IDisposable defAttr))
                return;
            defAttr.Dispose();
        }

        private void DisposeManaged()
        {
            this.ReleaseDefaultAttributes();
        }

        public virtual IRenderHandler CreateRenderHandler() => (IRenderHandler)new DgnPatternRenderHandler();

        public virtual string RenderHandlerType => "PatternStyle";

        public virtual string RenderHandlerDescription => "Default Pattern Render Handler for Dgn";

        public virtual DrawingAttributes DefaultDrawingAttributes => (DrawingAttributes)this.m_defAttr;

        protected virtual void Dispose(bool disposing)
        {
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
