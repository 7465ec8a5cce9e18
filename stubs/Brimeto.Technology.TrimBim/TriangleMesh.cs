// Stand-in for Brimeto TrimBim: TriangleMesh (Brimeto.Technology.TrimBim), written from what our callers use.
using System.Collections.Generic;
using System.Linq;
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// Triangles with a normal at each vertex.
    /// </summary>
    public class TriangleMesh : IGeometryDefinition
    {
        public TriangleMesh(IList<Vector3> positions, IList<UnitVector3> normals, IList<uint> indices)
        {
            Positions = positions;
            Normals = normals;
            Indices = indices;
        }

        public IList<Vector3> Positions { get; private set; }

        public IList<UnitVector3> Normals { get; private set; }

        public IList<uint> Indices { get; private set; }

        public string ToText()
        {
            return "mesh vertices=" + Positions.Count + " " + string.Join(" ", Positions.Select((p, i) => p + "n" + Normals[i]))
                + " triangles=" + Indices.Count / 3 + " " + string.Join(" ", Indices);
        }
    }
}
