/*
 * Factory for the TrimBIM cross-slope and width info render type. Each CreateRenderHandler call
 * returns a new generic TrimBIM handler bound to
 * CorridorSurfaceCrossSlopeAndWidthDrawingAttributes. The factory separately keeps one lazily
 * created default attributes instance.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    public class TrimBIMSurfaceCrossSlopeAndWidthInfoRenderHandlerFactory : IRenderHandlerFactory
    {
        private CorridorSurfaceCrossSlopeAndWidthDrawingAttributes m_DefaultDrawingAttribute;
        

        public TrimBIMSurfaceCrossSlopeAndWidthInfoRenderHandlerFactory()
        {
            this.m_DefaultDrawingAttribute = null;
        }

        public virtual IRenderHandler CreateRenderHandler()
        {
            // Each handler creates its own attributes on first access; they are not the instance
            // held in DefaultDrawingAttributes.
            return new TrimBIMCommonRenderHandler<CorridorSurfaceCrossSlopeAndWidthDrawingAttributes>("SurfaceCrossSlopeAndWidthInfoRenderHandler", "TrimBIM Surface cross slope and width info render handler");
        }

        public virtual string RenderHandlerType
        {
            get
            {
                return "SurfaceCrossSlopeAndWidthInfo";
            }
        }


        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default Corridor surface cross slope and width Render Handler for TrimBIM";
            }

        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Created on the first read; every later read returns that same instance.
                if (m_DefaultDrawingAttribute == null)
                {
                    this.m_DefaultDrawingAttribute = new CorridorSurfaceCrossSlopeAndWidthDrawingAttributes();
                }

                return this.m_DefaultDrawingAttribute;
            }
        }
    }
}
