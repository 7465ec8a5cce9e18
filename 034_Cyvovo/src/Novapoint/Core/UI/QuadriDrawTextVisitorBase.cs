using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Draws the annotations of a feature: the points of each part of an annotation geometry as the places of
    /// a text.
    /// </summary>
    public abstract class QuadriDrawTextVisitorBase : QuadriDrawNVDBVisitorBase
    {
        protected internal override void DrawGeometry(QuadriSpatialType spatialType, double[][][] parts, RenderFilter target)
        {
            if (spatialType != QuadriSpatialType.ANNOTATION_T)
                return;
            foreach (double[][] part in parts)
                DrawPart(target, DrawPrimitiveType.TEXT, part, true);
        }
    }
}
