/*
 * Registers TrimBIM text rendering under the type name "Text". Each CreateRenderHandler call
 * returns a new TrimBIMTextRenderHandler, while the default drawing attributes are created on
 * first request and then shared.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    class TrimBIMTextRenderHandlerFactory : IRenderHandlerFactory
    {
        private TextDrawingAttrs m_DefaultDrawingAttribute;

        public TrimBIMTextRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }
        #region IRenderHandlerFactory Members

        public IRenderHandler CreateRenderHandler()
        {
            return new TrimBIMTextRenderHandler();
        }

        public string RenderHandlerType
        {
            get { return "Text"; }
        }

        public string RenderHandlerDescription
        {
            get { return "Default Text Render Handler for TrimBIM"; }
        }

        public DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Created on first access and then returned each time, so every caller gets the
                // same TextDrawingAttrs instance.
                if (m_DefaultDrawingAttribute == null )
                {
                    m_DefaultDrawingAttribute = new TextDrawingAttrs();
                }
                return m_DefaultDrawingAttribute;
            }
        }

        #endregion
    }
}
