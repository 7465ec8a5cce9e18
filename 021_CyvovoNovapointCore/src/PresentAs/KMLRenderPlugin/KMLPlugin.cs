using System.Collections.Generic;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin.Point;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin
{
    /// <summary>
    /// Plugin that registers the KML render handler factories; it serves only KMLRenderTarget
    /// targets, which the present as KML tool renders into.
    /// </summary>
    public class KMLPlugin : RenderPluginBase
    {
        public override bool AppliesTo(IRenderTarget target)
        {
            return target is KMLRenderTarget;
        }

        public override DrawingAttributes CreateDefaultDrawingAttributesForType(string renderHandlerType)
        {
            // Each factory keeps the default attributes of its handler type.
            PointRenderHandlerFactory pointFactory = GetRenderHandlerFactoryForType(renderHandlerType) as PointRenderHandlerFactory;
            return pointFactory != null ? pointFactory.DefaultDrawingAttributes : null;
        }

        protected override void ensureFactoriesInitialized()
        {
            if (m_Factories != null && m_Factories.Count > 0)
            {
                return;
            }
            m_Factories = new List<IRenderHandlerFactory>();
            m_Factories.Add(new PointRenderHandlerFactory());
        }
    }
}
