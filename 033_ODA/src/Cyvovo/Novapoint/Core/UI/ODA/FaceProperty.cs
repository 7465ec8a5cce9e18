/*
 * Describes a face for a read-only property view through one vertex at a time plus four edge
 * flags. CurrentVertex holds an index, and VertexX, VertexY and VertexZ hold one set of
 * coordinates. The class does not look up the coordinates from the index, so whoever fills it must
 * keep the two in step. All members are read-only and in the Geometry category, with Orders 30 to
 * 37.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    public class FaceProperty : EntityProperty
    {
        /// <summary>
        /// An int index that defaults to 0. No range is checked, so a negative or out-of-range
        /// value is stored and shown as it is.
        /// </summary>
        private int mCurrentVertex;
        [ReadOnly(true), Display(Name = "Current Vertex", Order = 30)]
        [Category("Geometry")]
        public int CurrentVertex
        {
            get { return mCurrentVertex; }
            set { mCurrentVertex = value; }
        }
        private double mVertexX;
        [ReadOnly(true), Display(Name = "Vertext X", Order = 31)]
        [Category("Geometry")]
        public double VertexX
        {
            get { return mVertexX; }
            set { mVertexX = value; }
        }
        private double mVertexY;
        [ReadOnly(true), Display(Name = "Vertext Y", Order = 32)]
        [Category("Geometry")]
        public double VertexY
        {
            get { return mVertexY; }
            set { mVertexY = value; }
        }
        private double mVertexZ;
        [ReadOnly(true), Display(Name = "Vertext Z", Order = 33)]
        [Category("Geometry")]
        public double VertexZ
        {
            get { return mVertexZ; }
            set { mVertexZ = value; }
        }
        /// <summary>
        /// Edge1 to Edge4 are four separate flags with no meaning assigned in this class. As
        /// Booleans, each is false until set.
        /// </summary>
        private Boolean mEdge1;
        [ReadOnly(true), Display(Name = "Edge 1", Order = 34)]
        [Category("Geometry")]
        public Boolean Edge1
        {
            get { return mEdge1; }
            set { mEdge1 = value; }
        }

        private Boolean mEdge2;
        [ReadOnly(true), Display(Name = "Edge 2", Order = 35)]
        [Category("Geometry")]
        public Boolean Edge2
        {
            get { return mEdge2; }
            set { mEdge2 = value; }
        }

        private Boolean mEdge3;
        [ReadOnly(true), Display(Name = "Edge 3", Order = 36)]
        [Category("Geometry")]
        public Boolean Edge3
        {
            get { return mEdge3; }
            set { mEdge3 = value; }
        }

        private Boolean mEdge4;
        [ReadOnly(true), Display(Name = "Edge 4", Order = 37)]
        [Category("Geometry")]
        public Boolean Edge4
        {
            get { return mEdge4; }
            set { mEdge4 = value; }
        }
    }
}
