/*
 * Holds the same current-vertex and count figures as the mesh properties, minus smoothness, for a
 * polyface mesh shown read-only. Its Geometry orders start at 30 with the vertex index, and each
 * property simply stores what the caller sets.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// 面网格属性类.
    /// </summary>
    public class PolyFaceMeshProperty : EntityProperty
    {
        /// <summary>
        /// Independent of the three coordinate fields below; updating the index alone leaves the
        /// previous vertex's coordinates in place.
        /// </summary>
        int nCurrentVertex;
        /// <summary>
        /// 当前顶点的公共指数表.
        /// </summary>
        [Display(Name = "Current Vertex", Order = 30), Category("Geometry"), ReadOnly(true)]
        public int CurrentVertex { get => nCurrentVertex; set => nCurrentVertex = value; }

        double dVertexX;
        /// <summary>
        /// 当前顶点位置指示X坐标.
        /// </summary>
        [Display(Name = "Vertext X", Order = 31), Category("Geometry"), ReadOnly(true)]
        public double VertexX { get => dVertexX; set => dVertexX = value; }

        double dVertexY;
        /// <summary>
        /// 当前顶点位置指示Y坐标.
        /// </summary>
        [Display(Name = "Vertext Y", Order = 32), Category("Geometry"), ReadOnly(true)]
        public double VertexY { get => dVertexY; set => dVertexY = value; }

        double dVertexZ;
        /// <summary>
        /// 当前顶点位置指示Z坐标.
        /// </summary>
        [Display(Name = "Vertext Z", Order = 33), Category("Geometry"), ReadOnly(true)]
        public double VertexZ { get => dVertexZ; set => dVertexZ = value; }

        /// <summary>
        /// Neither count is derived from the vertex fields or checked against the current index;
        /// both stay 0 until set.
        /// </summary>
        int nTotalVertices;
        /// <summary>
        /// 顶点的个数.
        /// </summary>
        [Display(Name = "Number of vertices", Order = 40), Category("Mesh"), ReadOnly(true)]
        public int TotalVertices { get => nTotalVertices; set => nTotalVertices = value; }

        int nTotalFaces;
        /// <summary>
        /// 面的个数.
        /// </summary>
        [Display(Name = "Number of faces", Order = 41), Category("Mesh"), ReadOnly(true)]
        public int TotalFaces { get => nTotalFaces; set => nTotalFaces = value; }
    }
}
