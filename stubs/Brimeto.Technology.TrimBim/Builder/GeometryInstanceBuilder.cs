// Stand-in for Brimeto TrimBim: GeometryInstanceBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System.Collections.Generic;
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim.Builder
{
    public class GeometryInstanceBuilder
    {
        internal readonly List<GeometryInstance> Instances = new List<GeometryInstance>();

        public void Add(EntityHandle entity, AffineTransform3 placement, GeometryDefinitionHandle definition, SurfaceMaterialHandle material, LayerHandle layer)
        {
            Instances.Add(new GeometryInstance { Entity = entity, Placement = placement, Definition = definition, Material = material, Layer = layer });
        }
    }
}
