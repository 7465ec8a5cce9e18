/*
 * Adapts the shared terrain rendering to TrimBIM output. It copies the target's terrain texture
 * pixel size and size mode into the handler before the base class begins rendering. It also
 * supplies TrimBIM solid and triangle-mesh surface handlers through the base factory hooks.
 */
using System.Drawing.Imaging;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.PresentAs.Terrain
{
    class TrimBIMTerrainRenderHandler : TerrainRenderHandlerBase
    {
        #region IRenderHandler Members

        public override string Description
        {
            get { return "Terrain render handler for TrimBIM"; }
        }
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // The target must be a TrimBIMRenderTarget; any other type gives null here, and the
            // next line then throws.
            TrimBIMRenderTarget trimBIMRenderTarget = renderTarget as TrimBIMRenderTarget;

            SetTextureProperties(trimBIMRenderTarget.TerrainTexturePixelSize, trimBIMRenderTarget.TerrainTexturePixelSizeMode);
            base.BeginRendering(renderTarget);
        }

        protected override SolidRenderHandlerBase CreateSolidRenderHandler()
        {
            return new TrimBIMSolidRenderHandler();
        }

        protected override SurfaceRenderHandlerBase CreateSurfaceRenderHandler()
        {
            return new TrimBIMSurfaceRenderHandlerTriangleMesh();
        }
        #endregion
    }
}
