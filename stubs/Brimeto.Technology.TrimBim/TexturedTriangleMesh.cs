// Stand-in for Brimeto TrimBim: TexturedTriangleMesh (Brimeto.Technology.TrimBim), written from what our callers use.
using System.Collections.Generic;
using System.Linq;
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// Triangles with a normal and a texture coordinate at each vertex.
    /// </summary>
    public class TexturedTriangleMesh : IGeometryDefinition
    {
        public TexturedTriangleMesh(IList<Vector3> positions, IList<UnitVector3> normals, IList<Vector2> textureCoordinates, IList<uint> indices)
        {
            Positions = positions;
            Normals = normals;
            TextureCoordinates = textureCoordinates;
            Indices = indices;
        }

        public IList<Vector3> Positions { get; private set; }

        public IList<UnitVector3> Normals { get; private set; }

        public IList<Vector2> TextureCoordinates { get; private set; }

        public IList<uint> Indices { get; private set; }

        public string ToText()
        {
            return "texturedmesh vertices=" + Positions.Count + " " + string.Join(" ", Positions.Select((p, i) => p + "n" + Normals[i] + "uv" + TextureCoordinates[i]))
                + " triangles=" + Indices.Count / 3 + " " + string.Join(" ", Indices);
        }
    }
}
