/*
 * Registers the TrimBIM pattern style handler under the type key "PatternStyle". Each call to
 * CreateRenderHandler returns a new handler, while all callers share one default attribute object.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    internal class TrimBIMPatternStyleRenderHandlerFactory : IRenderHandlerFactory
    {
        PatternStyleDrawingAttrs m_DefaultDrawingAttribute;

        public TrimBIMPatternStyleRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        public virtual IRenderHandler CreateRenderHandler()
        {
            return new TrimBIMPatternStyleRenderHandler();
        }

        #region IRenderHandlerFactory Members

        public virtual string RenderHandlerType
        {
            get { return "PatternStyle"; }
        }
                
        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default PatternStyle Render Handler for TrimBIM";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get 
            {
                // Built on the first read and then cached, so every caller of
                // DefaultDrawingAttributes gets the same instance, and a change made through one
                // caller is seen by all later ones.
                if (m_DefaultDrawingAttribute == null)
                    m_DefaultDrawingAttribute = new PatternStyleDrawingAttrs();

                return m_DefaultDrawingAttribute;
            }
        }
                
        #endregion
    }
}
