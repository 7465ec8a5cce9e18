// Stand-in for Brimeto TrimBim: ModelSerializer (Brimeto.Technology.TrimBim.Builder.FlatBuffers), written from what our callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Brimeto.Technology.TrimBim.Builder.FlatBuffers
{
    /// <summary>
    /// Writes what a model builder holds. This stand-in writes plain UTF-8 text, one line per item,
    /// so an export can be read back: a "trimbim-text 1" header, then layer, material, texture (a PNG in
    /// base64), geometry, entity, instance, propertyset, owner, history, product, binding, mapconversion
    /// and metadata lines, each with its index first where it has one. Texts are quoted with \" and \\ escaped.
    /// </summary>
    public class ModelSerializer
    {
        private readonly TrimBimModelBuilder m_Builder;

        public ModelSerializer(TrimBimModelBuilder builder)
        {
            m_Builder = builder;
        }

        private static string Quote(string text)
        {
            return "\"" + (text ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }

        private static string Number(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        public byte[] Serialize()
        {
            StringBuilder text = new StringBuilder();
            text.Append("trimbim-text 1\n");
            GeometryBuilder geometry = m_Builder.GeometryBuilder;
            for (int i = 0; i < geometry.LayerBuilder.Layers.Count; i++)
                text.Append("layer ").Append(i).Append(' ').Append(Quote(geometry.LayerBuilder.Layers[i])).Append('\n');
            for (int i = 0; i < geometry.SurfaceMaterialBuilder.Materials.Count; i++)
                text.Append("material ").Append(i).Append(' ').Append(geometry.SurfaceMaterialBuilder.Materials[i]).Append('\n');
            for (int i = 0; i < geometry.SurfaceMaterialBuilder.Textures.Count; i++)
            {
                Bitmap texture = geometry.SurfaceMaterialBuilder.Textures[i];
                using (MemoryStream png = new MemoryStream())
                {
                    texture.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    text.Append("texture ").Append(i).Append(' ').Append(texture.Width).Append('x').Append(texture.Height)
                        .Append(" png=").Append(Convert.ToBase64String(png.ToArray())).Append('\n');
                }
            }
            for (int i = 0; i < geometry.GeometryDefinitionBuilder.Definitions.Count; i++)
                text.Append("geometry ").Append(i).Append(' ').Append(geometry.GeometryDefinitionBuilder.Definitions[i].ToText()).Append('\n');
            for (int i = 0; i < m_Builder.EntityBuilder.Entities.Count; i++)
            {
                EntityInformation entity = m_Builder.EntityBuilder.Entities[i];
                text.Append("entity ").Append(i).Append(' ').Append(entity.Identifier).Append(' ').Append(Quote(entity.ClassName))
                    .Append(" placement=").Append(entity.Placement).Append('\n');
            }
            foreach (GeometryInstance instance in geometry.GeometryInstanceBuilder.Instances)
            {
                text.Append("instance entity=").Append(instance.Entity.Index).Append(" geometry=").Append(instance.Definition.Index)
                    .Append(" material=").Append(instance.Material == null ? "none" : instance.Material.Index.ToString(CultureInfo.InvariantCulture))
                    .Append(" layer=").Append(instance.Layer == null ? "none" : instance.Layer.Index.ToString(CultureInfo.InvariantCulture))
                    .Append(" placement=").Append(instance.Placement).Append('\n');
            }
            for (int i = 0; i < m_Builder.PropertiesBuilder.Sets.Count; i++)
            {
                PropertySet set = m_Builder.PropertiesBuilder.Sets[i];
                text.Append("propertyset ").Append(i).Append(' ').Append(Quote(set.Name))
                    .Append(" entities=").Append(string.Join(",", set.Entities.Select(e => e.Index)));
                foreach (KeyValuePair<string, string> value in set.Values)
                    text.Append(' ').Append(Quote(value.Key)).Append('=').Append(Quote(value.Value));
                text.Append('\n');
            }
            ProductInformationBuilder products = m_Builder.ProductInformationBuilder;
            for (int i = 0; i < products.Owners.Count; i++)
                text.Append("owner ").Append(i).Append(' ').Append(string.Join(" ", products.Owners[i].Fields.Select(Quote))).Append('\n');
            for (int i = 0; i < products.Histories.Count; i++)
            {
                History history = products.Histories[i];
                text.Append("history ").Append(i).Append(' ').Append(history.State).Append(' ').Append(history.ChangeAction).Append(' ')
                    .Append(history.LastModified.ToString("o", CultureInfo.InvariantCulture)).Append(' ')
                    .Append(history.Created.ToString("o", CultureInfo.InvariantCulture)).Append('\n');
            }
            for (int i = 0; i < products.Products.Count; i++)
            {
                string[] product = products.Products[i];
                text.Append("product ").Append(i).Append(" owner=").Append(product[0]).Append(" history=").Append(product[1])
                    .Append(' ').Append(Quote(product[2])).Append(' ').Append(Quote(product[3])).Append(' ').Append(Quote(product[4])).Append('\n');
            }
            foreach (KeyValuePair<EntityHandle, ProductHandle> binding in products.Bindings)
                text.Append("binding entity=").Append(binding.Key.Index).Append(" product=").Append(binding.Value.Index).Append('\n');
            foreach (MapConversion conversion in m_Builder.MapConversionBuilder.Conversions)
            {
                text.Append("mapconversion offset=").Append(conversion.Offset).Append(' ')
                    .Append(string.Join(" ", conversion.Numbers.Select(Number))).Append(' ')
                    .Append(string.Join(" ", conversion.Texts.Select(Quote))).Append('\n');
            }
            foreach (KeyValuePair<string, string> entry in m_Builder.MetadataBuilder.Entries)
                text.Append("metadata ").Append(Quote(entry.Key)).Append(' ').Append(Quote(entry.Value)).Append('\n');
            return new UTF8Encoding(false).GetBytes(text.ToString());
        }
    }
}
