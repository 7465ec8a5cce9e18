using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Draws the areas of a feature: a surface as its outer polygon followed by its holes, each part of a
    /// multi-surface as a polygon.
    /// </summary>
    public abstract class DrawPolygonVisitorBase : QuadriDrawNVDBVisitorBase
    {
        protected internal override void DrawGeometry(QuadriSpatialType spatialType, double[][][] parts, RenderFilter target)
        {
            bool surface = spatialType == QuadriSpatialType.SURFACE2D_T || spatialType == QuadriSpatialType.SURFACE3D_T;
            if (!surface && spatialType != QuadriSpatialType.MULTISURFACE_2D && spatialType != QuadriSpatialType.MULTISURFACE_3D)
                return;
            bool threeD = spatialType == QuadriSpatialType.SURFACE3D_T || spatialType == QuadriSpatialType.MULTISURFACE_3D;
            for (int i = 0; i < parts.Length; i++)
                DrawPart(target, surface && i > 0 ? DrawPrimitiveType.POLYGON_HOLE : DrawPrimitiveType.POLYGON, parts[i], threeD);
        }
    }
}
