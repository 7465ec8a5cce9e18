// Stand-in for Brimeto TrimBim: TrimBimModelBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.

namespace Brimeto.Technology.TrimBim.Builder
{
    /// <summary>
    /// Builds a TrimBIM model: it keeps every layer, material, texture, geometry, entity, instance,
    /// property set, product, map conversion and metadata entry it is given, for
    /// <see cref="FlatBuffers.ModelSerializer"/> to write.
    /// </summary>
    public class TrimBimModelBuilder
    {
        public TrimBimModelBuilder()
        {
            GeometryBuilder = new GeometryBuilder();
            EntityBuilder = new EntityBuilder();
            PropertiesBuilder = new PropertiesBuilder();
            ProductInformationBuilder = new ProductInformationBuilder();
            MapConversionBuilder = new MapConversionBuilder();
            MetadataBuilder = new MetadataBuilder();
        }

        public GeometryBuilder GeometryBuilder { get; private set; }

        public EntityBuilder EntityBuilder { get; private set; }

        public PropertiesBuilder PropertiesBuilder { get; private set; }

        public ProductInformationBuilder ProductInformationBuilder { get; private set; }

        public MapConversionBuilder MapConversionBuilder { get; private set; }

        public MetadataBuilder MetadataBuilder { get; private set; }
    }
}
