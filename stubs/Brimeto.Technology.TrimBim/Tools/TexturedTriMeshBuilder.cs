// Stand-in for Brimeto TrimBim: TexturedTriMeshBuilder (Brimeto.Technology.TrimBim.Tools), written from what our callers use.
using System;
using System.Collections.Generic;
using Tekla.Common.Geometry;

namespace Brimeto.Technology.TrimBim.Tools
{
    /// <summary>
    /// Gathers textured triangles into textured triangle meshes of at most the given number of vertices each.
    /// </summary>
    public class TexturedTriMeshBuilder
    {
        private readonly int m_MaxVertexCount;
        private readonly List<TexturedTriangleMesh> m_Meshes = new List<TexturedTriangleMesh>();
        private List<Vector3> m_Positions = new List<Vector3>();
        private List<UnitVector3> m_Normals = new List<UnitVector3>();
        private List<Vector2> m_TextureCoordinates = new List<Vector2>();
        private List<uint> m_Indices = new List<uint>();

        public TexturedTriMeshBuilder(int maxVertexCount)
        {
            m_MaxVertexCount = Math.Max(3, maxVertexCount);
        }

        public IList<TexturedTriangleMesh> TriangleMeshes { get { return m_Meshes; } }

        public void AddTriangle(Vector3 p1, UnitVector3 n1, Vector2 uv1, Vector3 p2, UnitVector3 n2, Vector2 uv2, Vector3 p3, UnitVector3 n3, Vector2 uv3)
        {
            if (m_Positions.Count + 3 > m_MaxVertexCount)
                Build();
            AddVertex(p1, n1, uv1);
            AddVertex(p2, n2, uv2);
            AddVertex(p3, n3, uv3);
        }

        private void AddVertex(Vector3 position, UnitVector3 normal, Vector2 uv)
        {
            m_Indices.Add((uint)m_Positions.Count);
            m_Positions.Add(position);
            m_Normals.Add(normal);
            m_TextureCoordinates.Add(uv);
        }

        public void Build()
        {
            if (m_Indices.Count == 0)
                return;
            m_Meshes.Add(new TexturedTriangleMesh(m_Positions, m_Normals, m_TextureCoordinates, m_Indices));
            m_Positions = new List<Vector3>();
            m_Normals = new List<UnitVector3>();
            m_TextureCoordinates = new List<Vector2>();
            m_Indices = new List<uint>();
        }
    }
}
