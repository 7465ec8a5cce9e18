/*
 * Renders solids to TrimBIM by handing all geometry to a surface render handler obtained from the
 * TrimBIM surface factory. Before that, the solid attributes are copied into the surface handler's
 * attributes. BeginRendering appends the occlusion filter and sets up the surface handler, and it
 * must come before every other call. Each object then refreshes the copied attributes before the
 * surface handler starts it. All primitive, vertex, index and texture calls pass straight through,
 * so the surface handler holds all per-object state.
 */
using System.Diagnostics.CodeAnalysis;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.BuiltInTextures;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.Filters;
using Cyvovo.Novapoint.Core.UI.Replay;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    [SuppressMessage("Microsoft.Design", "CA1063")]
    [SuppressMessage("Cyvovo.CyvovoRules", "VN1032:DisposeManyMayBeDone")]
    internal class TrimBIMSolidRenderHandler : SolidRenderHandlerBase
    {
        /// <summary>
        /// Created in BeginRendering; it gets the same drawing rule node as this handler.
        /// </summary>
        SurfaceRenderHandlerBase m_SurfaceHandler;
        DrawPrimitiveType m_Primitive;

        public TrimBIMSolidRenderHandler()
        {
            RejectGeometries = RejectGeometriesT.RejectMosaikSupportGeometries;
        }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // The target is taken to be a TrimBIMRenderTarget; its occlusion filter is added to
            // this handler's own filters.
            TrimBIMRenderTarget trimBIM = renderTarget as TrimBIMRenderTarget;

            AppendFilter(trimBIM.OcclusionRenderFilter);

            TrimBIMSurfaceRenderHandlerFactory factory = new TrimBIMSurfaceRenderHandlerFactory();
            m_SurfaceHandler = factory.CreateRenderHandler() as SurfaceRenderHandlerBase;
            // The rule node is set before BeginRendering, so the surface handler already has it
            // when it starts.
            m_SurfaceHandler.DrawingRuleNode = DrawingRuleNode;
            m_SurfaceHandler.BeginRendering(renderTarget);

            // The attributes are copied once the surface handler has begun, and are copied again
            // for each object.
            ensurePropagateDrawingAttrs();
        }

        private void ensurePropagateDrawingAttrs()
        {
            // The surface handler's attributes are taken to be SurfaceDrawingAttrs, and are filled
            // from the solid attributes by AssignFromSolidAttrs.
            SurfaceDrawingAttrs sa = (m_SurfaceHandler.DrawingAttributes as SurfaceDrawingAttrs);
            sa.AssignFromSolidAttrs(m_SolidAttributes);
        }

        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // The copy is repeated for every object, so a change to the solid attributes between
            // objects reaches the surface handler.
            ensurePropagateDrawingAttrs();
            return m_SurfaceHandler.BeginRenderObject(objectItem, args, traversalType);
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            m_Primitive = primitiveType;

            m_SurfaceHandler.beginDrawPrimitive(primitiveType);
        }

        public override void vertex2D(double x, double y)
        {
            m_SurfaceHandler.vertex2D(x, y);
        }

        public override void vertex3D(double x, double y, double z)
        {
            m_SurfaceHandler.vertex3D(x, y, z);
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            m_SurfaceHandler.vertex3DWithUndefinedZ(x, y, z);
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            m_SurfaceHandler.vertex4D(x, y, z, w);
        }

        public override void index(uint index)
        {
            m_SurfaceHandler.index(index);
        }

        public override void endDrawPrimitive()
        {
            m_SurfaceHandler.endDrawPrimitive();
        }

        public override void beginTexture(FeatureBuiltinTextureWrapper builtinTexture)
        {
            m_SurfaceHandler.beginTexture(builtinTexture);
        }

        public override void endTexture()
        {
            m_SurfaceHandler.endTexture();
        }

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            m_SurfaceHandler.EndRenderObject(item, traversalType);
        }

        public override void EndRendering()
        {
            m_SurfaceHandler.EndRendering();
        }

        public override string Description
        {
            get
            {
                return "TrimBIM solid render handler";
            }
        }

        public override DrawMode Mode
        {
            get
            {
                return DrawMode.eSolid;
            }
        }
    }
}
