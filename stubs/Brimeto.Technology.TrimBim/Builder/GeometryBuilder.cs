// Stand-in for Brimeto TrimBim: GeometryBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    /// <summary>
    /// The geometry of a model: layers, materials and textures, geometry definitions and their instances.
    /// </summary>
    public class GeometryBuilder
    {
        internal GeometryBuilder()
        {
            LayerBuilder = new LayerBuilder();
            SurfaceMaterialBuilder = new SurfaceMaterialBuilder();
            GeometryDefinitionBuilder = new GeometryDefinitionBuilder();
            GeometryInstanceBuilder = new GeometryInstanceBuilder();
        }

        public LayerBuilder LayerBuilder { get; private set; }

        public SurfaceMaterialBuilder SurfaceMaterialBuilder { get; private set; }

        public GeometryDefinitionBuilder GeometryDefinitionBuilder { get; private set; }

        public GeometryInstanceBuilder GeometryInstanceBuilder { get; private set; }
    }
}
