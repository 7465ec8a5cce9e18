/*
 * Plugs the DWG cross-section handlers into the render system. It accepts only targets that are a
 * CrossSectionRenderTarget or derive from it. On first need, it fills its factory list with the
 * point, line and surface factories in that order. It supplies no default drawing attributes for
 * any handler type.
 */
using System.Collections.Generic;
using Quadri.Novapoint.UI;
using Cyvovo.Core.Extensibility.AddInProvider;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class DWGCrossSectionPlugin : RenderPluginBase
    {
        #region constructors

        public DWGCrossSectionPlugin()
        {
        }

        #endregion

        #region IRenderPluginService Members

        public override bool AppliesTo(IRenderTarget target)
        {
            // The as-cast yields null for any other target type, including null, so those are
            // declined.
            return target as CrossSectionRenderTarget != null;
        }

        public override DrawingAttributes CreateDefaultDrawingAttributesForType(string renderHandlerType)
        {
            // Null for every type name, matching the null defaults of all three factories.
            return null;
        }

        #endregion

        protected override void ensureFactoriesInitialized()
        {
            // The list is built only once; later calls keep the existing list and add nothing.
            if (m_Factories == null)
            {
                m_Factories = new List<IRenderHandlerFactory>();
                // Point, line and surface factories are added in this fixed order.
                m_Factories.Add(new CrossSectionPointRenderHandlerFactory());
                m_Factories.Add(new CrossSectionLineRenderHandlerFactory());             
                m_Factories.Add(new CrossSectionSurfaceRenderHandlerFactory());
            }
        }
    }
}
