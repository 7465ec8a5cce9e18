/*
 * Factory that offers TrimBIMLineRenderHandler under the type name "Line". Every
 * CreateRenderHandler call returns a new handler with its own state, such as its cached material.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// A factory class for TrimBIMLineRenderHandler
    /// </summary>
    internal class TrimBIMLineRenderHandlerFactory : IRenderHandlerFactory
    {
        private LineDrawingAttrs m_DefaultDrawingAttribute;

        public TrimBIMLineRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        public virtual IRenderHandler CreateRenderHandler()
        {
            return new TrimBIMLineRenderHandler();
        }

        public virtual string RenderHandlerType
        {
            get { return "Line"; }
        }

        public virtual string RenderHandlerDescription
        {
            get { return "Default Line Render Handler for TrimBIM"; }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get {
                // Created lazily on first read; the same LineDrawingAttrs object is then returned
                // to every caller, so changes made to it are shared.
                if ( m_DefaultDrawingAttribute == null )
                    m_DefaultDrawingAttribute = new LineDrawingAttrs();

                return m_DefaultDrawingAttribute;
            }
        }



    }
}
