using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Draws the places of the information labels of a feature's lines: the vertices of each part of a 3D
    /// curve or multi-curve as points.
    /// </summary>
    public abstract class QuadriDrawInfoLabelsVisitorBase : QuadriDrawNVDBVisitorBase
    {
        protected internal override void DrawGeometry(QuadriSpatialType spatialType, double[][][] parts, RenderFilter target)
        {
            if (spatialType != QuadriSpatialType.CURVE3D_T && spatialType != QuadriSpatialType.MULTICURVE_3D)
                return;
            foreach (double[][] part in parts)
                DrawPart(target, DrawPrimitiveType.POINTS, part, true);
        }
    }
}
