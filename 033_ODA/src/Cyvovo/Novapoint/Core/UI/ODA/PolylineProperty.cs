/*
 * Describes a polyline for a read-only property view through one vertex at a time, with segment
 * widths, global width, elevation, area, length and two flags. The vertex has only X and Y, and
 * Elevation is the only height value shown. Geometry members use Orders 30 to 38 and the Misc
 * flags use 40 and 41, so 39 is unused. Every property only passes through its field.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    public class PolylineProperty : EntityProperty
    {
        /// <summary>
        /// CurrentVertex is an index kept apart from VertexX and VertexY. Nothing here looks up the
        /// coordinates, so whoever fills the object must set the coordinates of the vertex that
        /// index names.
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

        /// <summary>
        /// The start and end segment widths are single values, not lists per vertex, so they hold
        /// one pair of widths at a time, beside a separate GlobalWidth.
        /// </summary>
        private double mStartSegmentWidth;
        [ReadOnly(true), Display(Name = "Start segment width", Order = 33)]
        [Category("Geometry")]
        public double StartSegmentWidth
        {
            get { return mStartSegmentWidth; }
            set { mStartSegmentWidth = value; }
        }

        private double mEndSegmentWidth;
        [ReadOnly(true), Display(Name = "End segment width", Order = 34)]
        [Category("Geometry")]
        public double EndSegmentWidth
        {
            get { return mEndSegmentWidth; }
            set { mEndSegmentWidth = value; }
        }
        private double mGlobalWidth;
        [ReadOnly(true), Display(Name = "Global width", Order = 35)]
        [Category("Geometry")]
        public double GlobalWidth
        {
            get { return mGlobalWidth; }
            set { mGlobalWidth = value; }
        }
        
        private double mElevation;
        [ReadOnly(true), Display(Name = "Elevation", Order = 36)]
        [Category("Geometry")]
        public double Elevation
        {
            get { return mElevation; }
            set { mElevation = value; }
        }

        /// <summary>
        /// Area and Length are stored as given, and Area is kept whether or not Closed is true,
        /// since the class does not check the flag.
        /// </summary>
        private double mArea;
        [ReadOnly(true), Display(Name = "Area", Order = 37)]
        [Category("Geometry")]
        public double Area
        {
            get { return mArea; }
            set { mArea = value; }
        }

        private double mLength;
        [ReadOnly(true), Display(Name = "Length", Order = 38)]
        [Category("Geometry")]
        public double Length
        {
            get { return mLength; }
            set { mLength = value; }
        }
        private Boolean mClosed;
        [ReadOnly(true), Display(Name = "Closed", Order = 40)]
        [Category("Misc")]
        public Boolean Closed
        {
            get { return mClosed; }
            set { mClosed = value; }
        }

        private Boolean mLineTypeGeneration;
        [ReadOnly(true), Display(Name = "Linetype generation", Order = 41)]
        [Category("Misc")]
        public Boolean LineTypeGeneration
        {
            get { return mLineTypeGeneration; }
            set { mLineTypeGeneration = value; }
        }
    }
}
