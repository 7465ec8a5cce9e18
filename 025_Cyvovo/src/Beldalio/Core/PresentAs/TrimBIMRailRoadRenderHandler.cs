/*
 * Rail-road render handler for TrimBIM that keeps the base behaviour and supplies a triangle-mesh
 * handler for drawing its surfaces.
 */
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    class TrimBIMRailRoadRenderHandler : RailRoadRenderHandlerBase
    {
        public override string Description
        {
            get
            {
                return "RailRoad Render handler for Trimbim";
            }
        }

        protected override SurfaceRenderHandlerBase CreateSurfaceRenderHandler()
        {
            return new TrimBIMSurfaceRenderHandlerTriangleMesh();
        }
    }
}
