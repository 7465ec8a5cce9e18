/*
 * Factory that offers the TrimBIM pipe arrow handler under the type name "PipeArrow". Each
 * CreateRenderHandler call gives a new handler, so per-handler caches such as the arrow meshes and
 * the material are not shared between handlers, while the default WSPipeArrowDrawingAttrs object
 * is created once and shared.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// A factory class for TrimBIMWSPipeArrowRenderHandler
    /// </summary>
    internal class TrimBIMWSPipeArrowRenderHandlerFactory : IRenderHandlerFactory
    {
        private WSPipeArrowDrawingAttrs m_DefaultDrawingAttribute;

        public TrimBIMWSPipeArrowRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        public virtual IRenderHandler CreateRenderHandler()
        {
            return new TrimBIMWSPipeArrowRenderHandler();
        }

        public virtual string RenderHandlerType
        {
            get { return "PipeArrow"; }
        }

        public virtual string RenderHandlerDescription
        {
            get { return "Default PipeArrow Render Handler for TrimBIM"; }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get { 
                // Created lazily on first read and then reused for every caller.
                if ( m_DefaultDrawingAttribute == null )
                    m_DefaultDrawingAttribute = new WSPipeArrowDrawingAttrs();

                return m_DefaultDrawingAttribute;
            }
        }
    }
}
