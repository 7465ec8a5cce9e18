using System;
using System.Collections.Generic;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// A triangulated surface (TIN): its vertices and, three by three, the vertex indices of each
    /// triangle.
    /// </summary>
    [Serializable]
    public class IndexedTriangleSet3D
    {
        private readonly List<Point3D> m_vertices;
        private readonly List<uint> m_indices;

        public IndexedTriangleSet3D(List<Point3D> vertices, List<uint> indices)
        {
            m_vertices = vertices;
            m_indices = indices;
        }

        public List<Point3D> GetVertices()
        {
            return m_vertices;
        }

        public List<uint> GetIndices()
        {
            return m_indices;
        }
    }
}
