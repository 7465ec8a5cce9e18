/*
 * Supplies line render handlers for Dgn output under the type key "Line" and holds one default
 * LineDrawingAttrs object for that type. Each CreateRenderHandler call builds a new handler. The
 * default attributes are created once in the constructor and shared until Dispose releases them.
 */
using System;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public class DgnLineRenderHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        protected LineDrawingAttrs m_defAttr;

        public DgnLineRenderHandlerFactory() => this.m_defAttr = new LineDrawingAttrs();

        private void ReleaseDefaultAttributes()
        {
            // If the field is null or its type is not IDisposable, the pattern match fails and
            // release is skipped without error.
            if (!(this.m_defAttr is IDisposable defAttr))
                return;
            defAttr.Dispose();
        }

        private void DisposeManaged()
        {
            this.ReleaseDefaultAttributes();
        }

        public virtual IRenderHandler CreateRenderHandler() => (IRenderHandler)new DgnLineRenderHandler();

        public virtual string RenderHandlerType => "Line";

        public virtual string RenderHandlerDescription => "Default Line Render Handler for Dgn";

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
