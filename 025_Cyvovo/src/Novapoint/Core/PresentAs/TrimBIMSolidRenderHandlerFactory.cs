/*
 * Registers the TrimBIM solid handler under the type key "Solid". It returns a new handler on each
 * call and one shared default attribute object.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    internal class TrimBIMSolidRenderHandlerFactory : IRenderHandlerFactory
    {
        private SolidDrawingAttrs m_DefaultDrawingAttribute;

        public TrimBIMSolidRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        public virtual IRenderHandler CreateRenderHandler()
        {
            return new TrimBIMSolidRenderHandler();
        }

        #region IRenderHandlerFactory Members

        public virtual string RenderHandlerType
        {
            get { return "Solid"; }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default Solid Render Handler for TrimBIM";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Built on the first read and cached, so all callers share one SolidDrawingAttrs
                // instance, and a change made through it is seen by every later caller.
                if (m_DefaultDrawingAttribute == null)
                    m_DefaultDrawingAttribute = new SolidDrawingAttrs();

                return m_DefaultDrawingAttribute;
            }
        }

        #endregion
    }
}
