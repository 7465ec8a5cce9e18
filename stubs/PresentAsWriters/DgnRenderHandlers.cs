// Stand-in for the native DGN writer's render handlers (Dgn*RenderHandler, C++/CLI over the Teigha DGN elements,
// which cannot be built here): each hands what our render handler bases draw to the DGN render target stand-in.
using System;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    /// <summary>Draws points as point elements of the handler's level.</summary>
    public class DgnPointRenderHandler : PointRenderHandlerBase
    {
        private DgnRenderTarget m_target;
        public override void BeginRendering(IRenderTarget renderTarget) { m_target = renderTarget as DgnRenderTarget; }
        public override void EndRendering() { }
        public override bool CanRender(IObjectItem objectItem) { return objectItem is IModelBasedObject; }
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType) { m_target.BeginObject(this, objectItem); return true; }
        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType) { }
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType) { m_target.BeginElement(primitiveType); }
        public override void vertex2D(double x, double y) { m_target.Vertex(x, y, 0); }
        public override void vertex3D(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex3DWithUndefinedZ(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex4D(double x, double y, double z, double w) { m_target.Vertex(x, y, z); }
        public override void index(uint index) { }
        public override void endDrawPrimitive() { m_target.EndElement(); }
        public override string Description { get { return "Default Point Render Handler for Dgn"; } }
    }

    /// <summary>Draws lines as line elements of the handler's level.</summary>
    public class DgnLineRenderHandler : LineRenderHandlerBase
    {
        private DgnRenderTarget m_target;
        public override void BeginRendering(IRenderTarget renderTarget) { m_target = renderTarget as DgnRenderTarget; }
        public override void EndRendering() { }
        public override bool CanRender(IObjectItem objectItem) { return objectItem is IModelBasedObject; }
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType) { m_target.BeginObject(this, objectItem); return true; }
        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType) { }
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType) { m_target.BeginElement(primitiveType); }
        public override void vertex2D(double x, double y) { m_target.Vertex(x, y, 0); }
        public override void vertex3D(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex3DWithUndefinedZ(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex4D(double x, double y, double z, double w) { m_target.Vertex(x, y, z); }
        public override void index(uint index) { }
        public override void endDrawPrimitive() { m_target.EndElement(); }
        public override string Description { get { return "Default Line Render Handler for Dgn"; } }
        protected override SymbolRenderHandlerBase createNewInstanceOfSymbolRenderHandler() { return null; }
        protected override TextRenderHandlerBase createNewInstanceOfTextRenderHandler() { return new DgnTextRenderHandler(); }
    }

    /// <summary>Draws surfaces as meshes (and their boundaries as shapes) of the handler's level.</summary>
    public class DgnSurfaceRenderHandler : SurfaceRenderHandlerBase
    {
        private DgnRenderTarget m_target;
        public override SurfaceRenderHandlerBase.DrawMode Mode { get { return SurfaceRenderHandlerBase.DrawMode.DrawBoundariesOnly; } }
        /// <summary>The surfaces' polygons reach the handler through the polygon visitor (the base sets no filter).</summary>
        public DgnSurfaceRenderHandler()
        {
            var filter = new QuadriToDrawPrimitiveFilter(this);
            filter.registerDrawVisitor("QuadriDrawPolygonNVDBVisitor", new QuadriDrawPolygonNVDBVisitor());
            setFilter(filter);
        }
        public override void BeginRendering(IRenderTarget renderTarget) { m_target = renderTarget as DgnRenderTarget; }
        public override void EndRendering() { }
        public override bool CanRender(IObjectItem objectItem) { return objectItem is IModelBasedObject; }
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType) { m_target.BeginObject(this, objectItem); return true; }
        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType) { }
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType) { m_target.BeginElement(primitiveType); }
        public override void vertex2D(double x, double y) { m_target.Vertex(x, y, 0); }
        public override void vertex3D(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex3DWithUndefinedZ(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex4D(double x, double y, double z, double w) { m_target.Vertex(x, y, z); }
        public override void index(uint index) { }
        public override void endDrawPrimitive() { m_target.EndElement(); }
        public override string Description { get { return "Default Surface Render Handler for Dgn"; } }
        protected override LineRenderHandlerBase getEdgeRenderHandler() { return null; }
    }

    /// <summary>Draws solids as meshes of the handler's level.</summary>
    public class DgnSolidRenderHandler : SolidRenderHandlerBase
    {
        private DgnRenderTarget m_target;
        public override DrawMode Mode { get { return DrawMode.DrawBoundariesOnly; } }
        public override void BeginRendering(IRenderTarget renderTarget) { m_target = renderTarget as DgnRenderTarget; }
        public override void EndRendering() { }
        public override bool CanRender(IObjectItem objectItem) { return objectItem is IModelBasedObject; }
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType) { m_target.BeginObject(this, objectItem); return true; }
        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType) { }
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType) { m_target.BeginElement(primitiveType); }
        public override void vertex2D(double x, double y) { m_target.Vertex(x, y, 0); }
        public override void vertex3D(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex3DWithUndefinedZ(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex4D(double x, double y, double z, double w) { m_target.Vertex(x, y, z); }
        public override void index(uint index) { }
        public override void endDrawPrimitive() { m_target.EndElement(); }
        public override void beginTexture(FeatureBuiltinTextureWrapper builtinTexture) { }
        public override void endTexture() { }
        public override string Description { get { return "Default Solid Render Handler for Dgn"; } }
    }

    /// <summary>Draws pattern-style polygons as shapes of the handler's level.</summary>
    public class DgnPatternRenderHandler : PatternStyleRenderHandlerBase
    {
        private DgnRenderTarget m_target;
        public override void BeginRendering(IRenderTarget renderTarget) { m_target = renderTarget as DgnRenderTarget; }
        public override void EndRendering() { }
        public override bool CanRender(IObjectItem objectItem) { return objectItem is IModelBasedObject; }
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType) { m_target.BeginObject(this, objectItem); return true; }
        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType) { }
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType) { m_target.BeginElement(primitiveType); }
        public override void vertex2D(double x, double y) { m_target.Vertex(x, y, 0); }
        public override void vertex3D(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex3DWithUndefinedZ(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex4D(double x, double y, double z, double w) { m_target.Vertex(x, y, z); }
        public override void index(uint index) { }
        public override void endDrawPrimitive() { m_target.EndElement(); }
        public override string Description { get { return "Default Pattern Style Render Handler for Dgn"; } }
    }

    /// <summary>Draws colour stripes as shapes of the handler's level.</summary>
    public partial class DgnColorStripeRenderHandler : ColorStripeRenderHandlerBase
    {
        private DgnRenderTarget m_target;
        public override void BeginRendering(IRenderTarget renderTarget) { m_target = renderTarget as DgnRenderTarget; }
        public override void EndRendering() { }
        public override bool CanRender(IObjectItem objectItem) { return objectItem is IModelBasedObject; }
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType) { m_target.BeginObject(this, objectItem); return true; }
        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType) { }
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType) { m_target.BeginElement(primitiveType); }
        public override void vertex2D(double x, double y) { m_target.Vertex(x, y, 0); }
        public override void vertex3D(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex3DWithUndefinedZ(double x, double y, double z) { m_target.Vertex(x, y, z); }
        public override void vertex4D(double x, double y, double z, double w) { m_target.Vertex(x, y, z); }
        public override void index(uint index) { }
        public override void endDrawPrimitive() { m_target.EndElement(); }
        public override string Description { get { return "Default Color Stripe Render Handler for Dgn"; } }
    }

    /// <summary>Draws texts as text elements of the handler's level, at their point.</summary>
    public class DgnTextRenderHandler : TextRenderHandlerBase
    {
        private DgnRenderTarget m_target;
        public override void BeginRendering(IRenderTarget renderTarget) { m_target = renderTarget as DgnRenderTarget; }
        public override void EndRendering() { }
        public override bool CanRender(IObjectItem objectItem) { return objectItem is IModelBasedObject; }
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType) { m_target.BeginObject(this, objectItem); return true; }
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            base.beginDrawPrimitive(primitiveType);
            m_target.BeginElement(primitiveType);
        }
        public override void vertex2D(double x, double y) { base.vertex2D(x, y); m_target.Vertex(x, y, 0); }
        public override void vertex3D(double x, double y, double z) { base.vertex3D(x, y, z); m_target.Vertex(x, y, z); }
        public override void vertex3DWithUndefinedZ(double x, double y, double z) { base.vertex3DWithUndefinedZ(x, y, z); m_target.Vertex(x, y, z); }
        public override void endDrawPrimitive()
        {
            m_target.EndElement(m_CurrentPrimitiveType == DrawPrimitiveType.TEXT && m_CurrentTextInformation != null ? m_CurrentTextInformation.text : null);
        }
        public override string Description { get { return "Default Text Render Handler for Dgn"; } }
    }
}
