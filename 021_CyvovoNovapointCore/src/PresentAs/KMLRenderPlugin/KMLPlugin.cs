/*
 * Tells the render system that these handlers serve only KML render targets, and supplies the
 * handler factories and their default drawing attributes. ensureFactoriesInitialized fills the
 * shared m_Factories list with point, line, pattern style and color stripe factories.
 * CreateDefaultDrawingAttributesForType finds the factory for a handler type and reads that
 * factory's defaults.
 */
using System.Collections.Generic;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin.ColorStripe;
using Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin.Line;
using Cyvovo.Novapoint.Core.PresentAs.KMLRenderPlugin.PatternStyle;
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
            IRenderHandlerFactory factory = GetRenderHandlerFactoryForType(renderHandlerType);
            // Each branch casts to one concrete factory class and reads that class's own
            // DefaultDrawingAttributes.
            if (factory is PointRenderHandlerFactory)
            {
                return ((PointRenderHandlerFactory)factory).DefaultDrawingAttributes;
            }
            if (factory is LineRenderHandlerFactory)
            {
                return ((LineRenderHandlerFactory)factory).DefaultDrawingAttributes;
            }
            if (factory is ColorStripeHandlerFactory)
            {
                return ((ColorStripeHandlerFactory)factory).DefaultDrawingAttributes;
            }
            // A factory of none of these four classes gives null, and so does no factory at all,
            // since a null reference never passes an is test.
            return factory is PatternStyleRenderHandlerFactory ? ((PatternStyleRenderHandlerFactory)factory).DefaultDrawingAttributes : null;
        }

        protected override void ensureFactoriesInitialized()
        {
            // A list that exists and holds factories is kept, so repeated calls reuse the same
            // instances; a null or empty list is rebuilt.
            if (m_Factories != null && m_Factories.Count > 0)
            {
                return;
            }
            m_Factories = new List<IRenderHandlerFactory>();
            m_Factories.Add(new PointRenderHandlerFactory());
            m_Factories.Add(new LineRenderHandlerFactory());
            m_Factories.Add(new PatternStyleRenderHandlerFactory());
            m_Factories.Add(new ColorStripeHandlerFactory());
        }
    }
}
