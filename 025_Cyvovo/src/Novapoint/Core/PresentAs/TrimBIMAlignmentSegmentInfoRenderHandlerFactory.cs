/*
 * Factory for the "AlignmentSegmentInfo" TrimBIM render handler type. Each CreateRenderHandler
 * call returns a new generic common handler typed on AlignmentSegmentInfoDrawingAttrs. The default
 * drawing attributes are built on first read and then shared.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Factory class for creating a TrimBIMAlignmentSegmentInfoRenderHandlerFactory
    /// </summary>
    class TrimBIMAlignmentSegmentInfoRenderHandlerFactory : Cyvovo.Core.UI.ObjectRenderSystem.IRenderHandlerFactory
    {
        AlignmentSegmentInfoDrawingAttrs m_DefaultDrawingAttribute;

        public TrimBIMAlignmentSegmentInfoRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        #region IRenderHandlerFactory Members

        public virtual IRenderHandler CreateRenderHandler()
        {
            // A new handler per call, built from the generic common handler with the segment info
            // attribute type and its name and description strings.
            return new TrimBIMCommonRenderHandler<AlignmentSegmentInfoDrawingAttrs>("AlignmentSegmentInfo",
                "TrimBIM AlignmentSegmentInfo render handler");
        }

        public virtual string RenderHandlerType => "AlignmentSegmentInfo";

        public virtual string RenderHandlerDescription => "Default AlignmentSegmentInfo Render Handler for TrimBIM";

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Created once; every later read returns the same instance, so changes made
                // through it show up in later reads.
                if (m_DefaultDrawingAttribute == null)
                {
                    m_DefaultDrawingAttribute = new AlignmentSegmentInfoDrawingAttrs();
                }
                return m_DefaultDrawingAttribute;
            }
        }
        #endregion
    }
}
