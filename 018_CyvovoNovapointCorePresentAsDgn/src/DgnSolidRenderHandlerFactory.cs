/*
 * Serves the "Solid" type key for Dgn rendering. Each CreateRenderHandler call yields a new
 * DgnSolidRenderHandler, and DefaultDrawingAttributes hands out the one SolidDrawingAttrs built by
 * the constructor.
 */
using System;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public class DgnSolidRenderHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        protected SolidDrawingAttrs m_defAttr;

        public DgnSolidRenderHandlerFactory() => this.m_defAttr = new SolidDrawingAttrs();

        private void ReleaseDefaultAttributes()
        {
            // Release happens only if the attribute object implements IDisposable; a null field
            // also fails the match and is left alone.
            if (!(this.m_defAttr is IDisposable defAttr))
                return;
            defAttr.Dispose();
        }

        private void DisposeManaged()
        {
            this.ReleaseDefaultAttributes();
        }

        public virtual IRenderHandler CreateRenderHandler() => (IRenderHandler)new DgnSolidRenderHandler();

        public virtual string RenderHandlerType => "Solid";

        public virtual string RenderHandlerDescription => "Default Solid Render Handler for Dgn";

        /// <summary>
        /// Every call returns the one shared field set in the constructor.
        /// </summary>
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
