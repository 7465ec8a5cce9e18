// Stand-in for Brimeto TrimBim: TriMeshBuilder (Brimeto.Technology.TrimBim.Tools), written from what our callers use.
using System;
using System.Collections.Generic;
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim.Tools
{
    /// <summary>
    /// Gathers triangles into triangle meshes of at most the given number of vertices each.
    /// </summary>
    public class TriMeshBuilder
    {
        private readonly int m_MaxVertexCount;
        private readonly List<TriangleMesh> m_Meshes = new List<TriangleMesh>();
        private List<Vector3> m_Positions = new List<Vector3>();
        private List<UnitVector3> m_Normals = new List<UnitVector3>();
        private List<uint> m_Indices = new List<uint>();

        public TriMeshBuilder(int maxVertexCount)
        {
            m_MaxVertexCount = Math.Max(3, maxVertexCount);
        }

        public IList<TriangleMesh> TriangleMeshes { get { return m_Meshes; } }

        public void AddTriangle(Vector3 p1, UnitVector3 n1, Vector3 p2, UnitVector3 n2, Vector3 p3, UnitVector3 n3)
        {
            if (m_Positions.Count + 3 > m_MaxVertexCount)
                Build();
            foreach (KeyValuePair<Vector3, UnitVector3> vertex in new[] { new KeyValuePair<Vector3, UnitVector3>(p1, n1), new KeyValuePair<Vector3, UnitVector3>(p2, n2), new KeyValuePair<Vector3, UnitVector3>(p3, n3) })
            {
                m_Indices.Add((uint)m_Positions.Count);
                m_Positions.Add(vertex.Key);
                m_Normals.Add(vertex.Value);
            }
        }

        /// <summary>
        /// Closes the mesh being gathered, if it holds any triangle.
        /// </summary>
        public void Build()
        {
            if (m_Indices.Count == 0)
                return;
            m_Meshes.Add(new TriangleMesh(m_Positions, m_Normals, m_Indices));
            m_Positions = new List<Vector3>();
            m_Normals = new List<UnitVector3>();
            m_Indices = new List<uint>();
        }
    }
}
