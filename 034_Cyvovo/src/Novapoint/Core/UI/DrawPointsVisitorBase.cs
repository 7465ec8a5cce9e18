using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Draws the points of a feature: each part of a point or multi-point geometry as points.
    /// </summary>
    public abstract class DrawPointsVisitorBase : QuadriDrawNVDBVisitorBase
    {
        protected internal override void DrawGeometry(QuadriSpatialType spatialType, double[][][] parts, RenderFilter target)
        {
            bool threeD = spatialType == QuadriSpatialType.POINT3D_T || spatialType == QuadriSpatialType.MULTIPOINT_3D;
            if (!threeD && spatialType != QuadriSpatialType.POINT2D_T && spatialType != QuadriSpatialType.MULTIPOINT_2D)
                return;
            foreach (double[][] part in parts)
                DrawPart(target, DrawPrimitiveType.POINTS, part, threeD);
        }
    }
}
