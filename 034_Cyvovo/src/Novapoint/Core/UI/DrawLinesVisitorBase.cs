using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Draws the lines of a feature: each part of a curve, multi-curve, design or profile curve as a line strip.
    /// </summary>
    public abstract class DrawLinesVisitorBase : QuadriDrawNVDBVisitorBase
    {
        protected internal override void DrawGeometry(QuadriSpatialType spatialType, double[][][] parts, RenderFilter target)
        {
            bool threeD = spatialType == QuadriSpatialType.CURVE3D_T || spatialType == QuadriSpatialType.MULTICURVE_3D
                || spatialType == QuadriSpatialType.DESIGN_CURVE_3D;
            if (!threeD && spatialType != QuadriSpatialType.CURVE2D_T && spatialType != QuadriSpatialType.MULTICURVE_2D
                && spatialType != QuadriSpatialType.DESIGN_CURVE_2D && spatialType != QuadriSpatialType.PROFILE_CURVE_2D)
                return;
            foreach (double[][] part in parts)
                DrawPart(target, DrawPrimitiveType.LINE_STRIP, part, threeD);
        }
    }
}
