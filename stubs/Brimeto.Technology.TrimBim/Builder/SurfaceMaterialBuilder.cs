// Stand-in for Brimeto TrimBim: SurfaceMaterialBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System.Collections.Generic;
using System.Drawing;

namespace Brimeto.Technology.TrimBim.Builder
{
    /// <summary>
    /// The materials of a model and the texture images they name.
    /// </summary>
    public class SurfaceMaterialBuilder
    {
        internal readonly List<SurfaceMaterial> Materials = new List<SurfaceMaterial>();
        internal readonly List<Bitmap> Textures = new List<Bitmap>();

        public SurfaceMaterialHandle Add(SurfaceMaterial material)
        {
            Materials.Add(material);
            return new SurfaceMaterialHandle((uint)(Materials.Count - 1));
        }

        /// <summary>
        /// Adds a texture image; the builder keeps the bitmap.
        /// </summary>
        public TextureHandle Add(Bitmap texture)
        {
            Textures.Add(texture);
            return new TextureHandle((uint)(Textures.Count - 1));
        }
    }
}
