/*
 * Creates point render handlers for DWG cross sections under the type name "PointSection". It
 * gives no default drawing attributes.
 */
using Quadri.Math;
using Quadri.CommonTools;
using Quadri.Novapoint.PresentationTools;
using Quadri.Novapoint.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class CrossSectionPointRenderHandlerFactory : IRenderHandlerFactory
    {
        public virtual IRenderHandler CreateRenderHandler()
        {
            // A fresh handler, with its own new native layer, is built on every call.
            return new CrossSectionPointRenderHandler();
        }

        public virtual string RenderHandlerType
        {
            // This name is what distinguishes point handlers from the "Line" and "Surface"
            // factories.
            get { return "PointSection"; }
        }

        public virtual string RenderHandlerDescription
        {
            get { return "Default PointSection Render Handler for DWG Cross Section"; }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get { return null; }
        }
    }
}
