/*
 * The line-style handler for the 3D PDF export binds to a Pdf3DRenderTarget in BeginRendering. It
 * passes its drawing rule node to its line handler when that handler is a Pdf3DLineRenderHandler,
 * then registers its rule with the target's group management. Drawing attributes are kept only
 * when they are LineStyleDrawingAttrs.
 */
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
    public class Pdf3DLineStyleRenderHandler : LineStyleRenderHandlerBase
    {
        protected LineStyleDrawingAttrs m_lsAttributes;
        protected DrawPrimitiveType m_primitiveType;
        protected Pdf3DRenderTarget m_renderTarget;
        protected readonly List<Point3D> m_Points = new List<Point3D>();

        public Pdf3DLineStyleRenderHandler()
        {
        }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            base.BeginRendering(renderTarget);

            // m_lsAttributes is dereferenced here, so DrawingAttributes must already hold a
            // LineStyleDrawingAttrs before rendering begins.
            m_Log.DebugFormat("PDF3D: BeginRendering LineStyle {0}", m_lsAttributes.LineWeight);

            // The as-cast yields null for any other target type.
            m_renderTarget = renderTarget as Pdf3DRenderTarget;

            // Copying the rule node means the line handler's own DrawingRuleNode checks (error
            // log, grouping, filter setup) use this same rule.
            Pdf3DLineRenderHandler lineHandler = m_LineRenderHandler as Pdf3DLineRenderHandler;
            if (null != lineHandler)
                lineHandler.DrawingRuleNode = DrawingRuleNode;

            if (null == DrawingRuleNode)
                m_Log.Error("Rule Node not found for LineStyle RenderHandler");
            else
                m_renderTarget.ManageGroups(DrawingRuleNode, this);
        }

        public override string Description
        {
            get { return "Pdf3D Line Style render handler"; }
        }

        public override DrawingAttributes DrawingAttributes
        {
            get { return m_lsAttributes; }
            // Any other attribute type is stored as null.
            set { m_lsAttributes = value as LineStyleDrawingAttrs; }
        }

        protected override LineRenderHandlerBase CreateLineHandler()
        {
            return new Pdf3DLineRenderHandler();
        }

        protected override PointRenderHandlerBase CreatePointHandler()
        {
            return new Pdf3DPointRenderHandler();
        }
    }
}
