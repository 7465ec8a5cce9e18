// Stand-in for Brimeto TrimBim: GeometryInstance (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim.Builder
{
    /// <summary>
    /// A geometry definition placed for an entity, with a material, on a layer.
    /// </summary>
    internal class GeometryInstance
    {
        public EntityHandle Entity;
        public AffineTransform3 Placement;
        public GeometryDefinitionHandle Definition;
        public SurfaceMaterialHandle Material;
        public LayerHandle Layer;
    }
}
