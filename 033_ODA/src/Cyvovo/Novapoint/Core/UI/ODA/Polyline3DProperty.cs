/*
 * Describes a 3D polyline for a read-only property view: one vertex at a time by index and
 * coordinates, the total length, and two flags. Geometry members use Orders 30 to 34 and the Misc
 * flags start at 40, leaving 35 to 39 unused. CurrentVertex and the coordinates are separate
 * fields, so the caller must keep them in step.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    public class Polyline3DProperty : EntityProperty
    {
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
        /// Length is stored as given, not summed from the vertices.
        /// </summary>
        private double mLength;
        [ReadOnly(true), Display(Name = "Length", Order = 34)]
        [Category("Geometry")]
        public double Length
        {
            get { return mLength; }
            set { mLength = value; }
        }

        /// <summary>
        /// FitSmooth and Closed are plain flags that stay false until set. The class does not
        /// change Length or the vertex values when either flag changes.
        /// </summary>
        private Boolean mFitSmooth;
        [ReadOnly(true), Display(Name = "Fit/Smooth", Order = 40)]
        [Category("Misc")]
        public Boolean FitSmooth
        {
            get { return mFitSmooth; }
            set { mFitSmooth = value; }
        }
        private Boolean mClosed;
        [ReadOnly(true), Display(Name = "Closed", Order = 41)]
        [Category("Misc")]
        public Boolean Closed
        {
            get { return mClosed; }
            set { mClosed = value; }
        }
    }
}
