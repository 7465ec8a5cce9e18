/*
 * Creates surface render handlers for DWG cross sections under the type name "Surface". It gives
 * no default drawing attributes.
 */
using Quadri.Math;
using Quadri.CommonTools;
using Quadri.Novapoint.PresentationTools;
using Quadri.Novapoint.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class CrossSectionSurfaceRenderHandlerFactory : IRenderHandlerFactory
    {
        public virtual IRenderHandler CreateRenderHandler()
        {
            // Every call builds a new handler, so no surface state is shared between callers.
            return new CrossSectionSurfaceRenderHandler();
        }

        public virtual string RenderHandlerType
        {
            // This name separates surface handlers from the "Line" and "PointSection" factories.
            get { return "Surface"; }
        }

        public virtual string RenderHandlerDescription
        {
            get { return "Default Surface Render Handler for DWG Cross Section"; }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get { return null; }
        }
    }
}
