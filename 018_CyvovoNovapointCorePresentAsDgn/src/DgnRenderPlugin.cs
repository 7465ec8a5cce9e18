/*
 * Connects Dgn rendering to the object render system. It accepts only Dgn render targets and
 * lazily builds the list of handler factories, one per drawing kind from points to text. It
 * creates no default attributes itself, because each factory holds its own.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public class DgnRenderPlugin : RenderPluginBase, IDisposable
    {
        public DgnRenderPlugin()
        {
        }

        private void ReleaseResources()
        {
        }

        private void DisposeManaged()
        {
            this.ReleaseResources();
        }

        public override bool AppliesTo(IRenderTarget target)
        {
            // A null target also fails the type test, while subclasses of DgnRenderTarget pass.
            if (!(target is DgnRenderTarget))
                return false;
            return true;
        }

        public override DrawingAttributes CreateDefaultDrawingAttributesForType(
          string renderHandlerType)
        {
            // Returns null for any type string, including keys such as "Line" that its factories
            // report.
            return (DrawingAttributes)null;
        }

        protected override void ensureFactoriesInitialized()
        {
            // A list that already holds factories is kept, so repeated calls add nothing. A null
            // or empty list is replaced by a new list of eight factories.
            if (this.m_Factories != null && this.m_Factories.Count != 0)
                return;
            this.m_Factories = new List<IRenderHandlerFactory>();
            this.m_Factories.Add((IRenderHandlerFactory)new DgnPointRenderHandlerFactory());
            this.m_Factories.Add((IRenderHandlerFactory)new DgnLineRenderHandlerFactory());
            this.m_Factories.Add((IRenderHandlerFactory)new DgnLineStyleRenderHandlerFactory());
            this.m_Factories.Add((IRenderHandlerFactory)new DgnSurfaceRenderHandlerFactory());
            this.m_Factories.Add((IRenderHandlerFactory)new DgnSolidRenderHandlerFactory());
            this.m_Factories.Add((IRenderHandlerFactory)new DgnPatternRenderHandlerFactory());
            this.m_Factories.Add((IRenderHandlerFactory)new DgnColorStripeRenderHandlerFactory());
            this.m_Factories.Add((IRenderHandlerFactory)new DgnTextRenderHandlerFactory());
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                this.DisposeManaged();
            else
                this.ReleaseResources();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize((object)this);
        }
    }
}
