/*
 * Supplies the DWG long-section render plugin. It claims only long-section render targets and, on
 * first need, registers one handler factory each for points, lines and surfaces.
 */
using System.Collections.Generic;
using Cyvovo.Core.UI.ObjectRenderSystem;

using log4net;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class DWGLongSectionPlugin : RenderPluginBase
    {
        public DWGLongSectionPlugin()
        {
        }

        public override bool AppliesTo(IRenderTarget target)
        {
            // The null check on the as-cast is true for a LongSectionRenderTarget or any subclass.
            // It is false for every other target and for a null target.
            return target as LongSectionRenderTarget != null;
        }

        public override DrawingAttributes CreateDefaultDrawingAttributesForType(string renderHandlerType)
        {
            return null;
        }

        protected override void ensureFactoriesInitialized()
        {
            // Builds the list only on the first call; later calls keep the same three factories in
            // the order point, line, surface.
            if (null == m_Factories)
            {
                m_Factories = new List<IRenderHandlerFactory>();

                m_Factories.Add(new LongSectionPointRenderHandlerFactory());
                m_Factories.Add(new LongSectionLineRenderHandlerFactory());
                m_Factories.Add(new LongSectionSurfaceRenderHandlerFactory());
            }
        }
    }
}
