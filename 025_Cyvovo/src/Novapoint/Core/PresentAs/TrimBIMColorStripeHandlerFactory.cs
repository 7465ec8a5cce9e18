/*
 * Factory that offers the TrimBIM color stripe handler under the type name "ColorStripe". Each
 * CreateRenderHandler call returns a new TrimBIMColorStripeRenderHandler, while the default
 * drawing attributes are created once and shared.
 */
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// A factory class for TrimBIM color stripe
    /// </summary>
    internal class TrimBIMColorStripeHandlerFactory : Cyvovo.Core.UI.ObjectRenderSystem.IRenderHandlerFactory
    {
        private ColorStripeDrawingAttrs m_DefaultDrawingAttribute;

        public TrimBIMColorStripeHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        public virtual Cyvovo.Core.UI.ObjectRenderSystem.IRenderHandler CreateRenderHandler()
        {
            return new TrimBIMColorStripeRenderHandler();
        }

        public virtual string RenderHandlerType
        {
            get { return "ColorStripe"; }
        }

        public virtual string RenderHandlerDescription
        {
            get { return "Default ColorStripe Render Handler for TrimBIM"; }
        }

        public virtual Cyvovo.Core.UI.ObjectRenderSystem.DrawingAttributes DefaultDrawingAttributes
        {
            get {
                // Created lazily on first read and then reused, so every caller gets the same
                // ColorStripeDrawingAttrs object and sees changes made to it.
                if ( m_DefaultDrawingAttribute == null )
                    m_DefaultDrawingAttribute = new ColorStripeDrawingAttrs();

                return m_DefaultDrawingAttribute;
            }
        }
    }
}
