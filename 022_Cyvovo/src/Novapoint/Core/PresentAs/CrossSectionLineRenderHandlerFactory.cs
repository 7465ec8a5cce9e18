/*
 * Creates line render handlers for DWG cross sections and registers them under the type name
 * "Line", with no default drawing attributes.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class CrossSectionLineRenderHandlerFactory : IRenderHandlerFactory
    {
        /// <summary>
        /// Each call returns a new handler, so handlers are never shared between callers.
        /// </summary>
        public virtual IRenderHandler CreateRenderHandler()
        {
            return new CrossSectionLineRenderHandler();
        }

        public virtual string RenderHandlerType
        {
            get { return "Line"; }
        }

        public virtual string RenderHandlerDescription
        {
            get { return "Default Line Render Handler for DWG Cross Section"; }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get { return null; }
        }
    }
}
