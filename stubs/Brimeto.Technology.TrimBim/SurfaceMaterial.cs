// Stand-in for Brimeto TrimBim: SurfaceMaterial (Brimeto.Technology.TrimBim), written from what our callers use.
using System.Drawing;
using System.Globalization;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// The look of a surface: colour, texture (uint.MaxValue or 0xFFFFFFFF for none), sides, edges and
    /// the physical values metallic and roughness.
    /// </summary>
    public class SurfaceMaterial
    {
        public SurfaceMaterial(Color color, uint textureIndex, Sidedness sidedness, LineStyle lineStyle, float metallic, float roughness)
        {
            Color = color;
            TextureIndex = textureIndex;
            Sidedness = sidedness;
            LineStyle = lineStyle;
            Metallic = metallic;
            Roughness = roughness;
        }

        public Color Color { get; private set; }

        public uint TextureIndex { get; private set; }

        public Sidedness Sidedness { get; private set; }

        public LineStyle LineStyle { get; private set; }

        public float Metallic { get; private set; }

        public float Roughness { get; private set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "color=#{0:X8} texture={1} sidedness={2} line={3} metallic={4} roughness={5}",
                Color.ToArgb(), TextureIndex, Sidedness, LineStyle, Metallic, Roughness);
        }
    }
}
