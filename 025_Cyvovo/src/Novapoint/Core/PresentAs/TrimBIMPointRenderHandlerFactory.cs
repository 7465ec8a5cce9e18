/*
 * Registers the TrimBIM point handler under the type key "Point". Each call to CreateRenderHandler
 * returns a fresh handler, while the default attributes are one shared object.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    internal class TrimBIMPointRenderHandlerFactory : IRenderHandlerFactory
    {
        private PointDrawingAttrs m_DefaultDrawingAttribute;

        public TrimBIMPointRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        public virtual IRenderHandler CreateRenderHandler()
        {
            return new TrimBIMPointRenderHandler();
        }

        #region IRenderHandlerFactory Members

        public virtual string RenderHandlerType
        {
            get { return "Point"; }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default Point Render Handler for TrimBIM";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Created on first access and then returned to every caller, so an edit made
                // through it is seen by all callers.
                if (m_DefaultDrawingAttribute == null)
                    m_DefaultDrawingAttribute = new PointDrawingAttrs();

                return m_DefaultDrawingAttribute;
            }
        }

        #endregion
    }
}
