/*
 * Factory for the "AlignmentPointInfo" TrimBIM render handler type. Each CreateRenderHandler call
 * returns a new generic common handler typed on AlignmentPointInfoDrawingAttrs. The default
 * drawing attributes are built on first read and then shared.
 */
using Novapoint.Core.IO.ObjectCodeIndex;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Factory class for creating a TrimBIMAlignmentPointInfoRenderHandlerFactory
    /// </summary>
    class TrimBIMAlignmentPointInfoRenderHandlerFactory : Cyvovo.Core.UI.ObjectRenderSystem.IRenderHandlerFactory
    {
        AlignmentPointInfoDrawingAttrs m_DefaultDrawingAttribute;

        public TrimBIMAlignmentPointInfoRenderHandlerFactory()
        {
            m_DefaultDrawingAttribute = null;
        }

        #region IRenderHandlerFactory Members

        public virtual IRenderHandler CreateRenderHandler()
        {
            // Returns a TrimBIMCommonRenderHandler carrying the same name and description strings
            // that TrimBIMAlignmentPointInfoRenderHandler reports.
            return new TrimBIMCommonRenderHandler<AlignmentPointInfoDrawingAttrs>("AlignmentPointInfo", "TrimBIM AlignmentPointInfo render handler");
        }

        public virtual string RenderHandlerType => "AlignmentPointInfo";

        public virtual string RenderHandlerDescription => "Default AlignmentPointInfo Render Handler for TrimBIM";

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Created once; every later read returns the same instance, so changes made
                // through it show up in later reads.
                if (m_DefaultDrawingAttribute == null)
                {
                    m_DefaultDrawingAttribute = new AlignmentPointInfoDrawingAttrs();
                }
                return m_DefaultDrawingAttribute;
            }
        }
        #endregion
    }
}
