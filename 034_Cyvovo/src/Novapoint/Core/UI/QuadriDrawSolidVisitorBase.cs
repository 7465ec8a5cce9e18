using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Draws the solids of a feature: each face of a solid or multi-solid as a polygon.
    /// </summary>
    public abstract class QuadriDrawSolidVisitorBase : QuadriDrawNVDBVisitorBase
    {
        protected internal override void DrawGeometry(QuadriSpatialType spatialType, double[][][] parts, RenderFilter target)
        {
            if (spatialType != QuadriSpatialType.SOLID && spatialType != QuadriSpatialType.MULTISOLID)
                return;
            foreach (double[][] face in parts)
                DrawPart(target, DrawPrimitiveType.POLYGON, face, true);
        }
    }
}
