/*
 * Carries a mesh entity's figures for read-only display: a smoothness level, one current vertex
 * with its index and X, Y, Z coordinates under Geometry, and the vertex and face counts under
 * Mesh. Each property only passes through to its backing field, which is declared just after it.
 * No value is derived, linked or checked.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// 面网格属性类.
    /// </summary>
    public class MeshProperty : EntityProperty
    {
        /// <summary>
        /// 光滑度的值指示平滑边缘镶嵌面网格面的百分比.
        /// </summary>
        [Display(Name = "Smoothness", Order = 30), Category("Geometry"), ReadOnly(true)]
        public int Smoothness { get => nSmoothness; set => nSmoothness = value; }

        /// <summary>
        /// Backs Smoothness. The summary calls it a percentage, but the setter accepts any int
        /// without clamping.
        /// </summary>
        int nSmoothness;
        /// <summary>
        /// 当前顶点的公共指数表.
        /// </summary>
        [Display(Name = "Current Vertex", Order = 31), Category("Geometry"), ReadOnly(true)]
        public int CurrentVertex { get => nCurrentVertex; set => nCurrentVertex = value; }

        /// <summary>
        /// Setting this index does not move VertexX, VertexY or VertexZ, so the caller must fill
        /// all four together for them to describe the same vertex. Nothing checks the index against
        /// TotalVertices.
        /// </summary>
        int nCurrentVertex;
        /// <summary>
        /// 当前顶点位置指示X坐标.
        /// </summary>
        [Display(Name = "Vertext X", Order = 32), Category("Geometry"), ReadOnly(true)]
        public double VertexX { get => dVertexX; set => dVertexX = value; }

        double dVertexX;
        /// <summary>
        /// 当前顶点位置指示Y坐标.
        /// </summary>
        [Display(Name = "Vertext Y", Order = 33), Category("Geometry"), ReadOnly(true)]
        public double VertexY { get => dVertexY; set => dVertexY = value; }

        double dVertexY;
        /// <summary>
        /// 当前顶点位置指示Z坐标.
        /// </summary>
        [Display(Name = "Vertext Z", Order = 34), Category("Geometry"), ReadOnly(true)]
        public double VertexZ { get => dVertexZ; set => dVertexZ = value; }

        double dVertexZ;
        /// <summary>
        /// 顶点的个数.
        /// </summary>
        [Display(Name = "Number of vertices", Order = 40), Category("Mesh"), ReadOnly(true)]
        public int TotalVertices { get => nTotalVertices; set => nTotalVertices = value; }

        /// <summary>
        /// Both counts start at 0 until set, so an unfilled object shows a mesh with no vertices
        /// and no faces.
        /// </summary>
        int nTotalVertices;
        /// <summary>
        /// 面的个数.
        /// </summary>
        [Display(Name = "Number of faces", Order = 41), Category("Mesh"), ReadOnly(true)]
        public int TotalFaces { get => nTotalFaces; set => nTotalFaces = value; }

        int nTotalFaces;
    }
}
