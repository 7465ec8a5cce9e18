/*
 * Names the handler ColorStripe and uses a ColorStripeDrawingAttrs, created on first read, as its
 * attributes.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
	public abstract class ColorStripeRenderHandlerBase : PatternStyleRenderHandlerBase
	{
		protected ColorStripeDrawingAttrs m_ColorStripeAttributes = null;

		#region ColorStripeRenderHandlerBase Members
		public override string Name
		{
			get {return "ColorStripe";}
		}

        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                if (null == m_ColorStripeAttributes)
                {
                    m_ColorStripeAttributes = new ColorStripeDrawingAttrs();
                }

                // Each read also repoints the inherited m_DrawAttrs at this object.
                m_DrawAttrs = m_ColorStripeAttributes;
                return m_ColorStripeAttributes;
            }
            set
            {
                // Any other attribute type becomes null here, so the next read creates a fresh
                // default.
                ColorStripeDrawingAttrs cdAttrs = value as ColorStripeDrawingAttrs;
                m_ColorStripeAttributes = cdAttrs;
                m_DrawAttrs = cdAttrs;
            }
        }
        #endregion
    }
}
