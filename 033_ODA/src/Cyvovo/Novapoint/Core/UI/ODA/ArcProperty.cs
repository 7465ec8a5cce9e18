/*
 * Holds the geometry of an arc as plain read-only display values: start, center and end points,
 * radius, start, end and total angles, arc length, area and a normal vector. Each public property
 * only reads and writes its own backing field, so the class computes nothing and checks nothing.
 * Whoever builds an instance must set every value, and any value left unset stays at 0. The
 * attributes mark every property read-only, label it, give it a display Order from 30 to 47 and
 * group all of them under Geometry, beside the members inherited from EntityProperty.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// ReadOnly(true) only affects editors that honor the attribute. The setters stay public, so
    /// code can still assign any value, including values that disagree with each other, such as a
    /// Radius that differs from the distance between the center and start points.
    /// </summary>
    public class ArcProperty : EntityProperty
    {
        private double mStartX;
        /// <summary>
        /// Display Order values run without gaps from 30 here to 47 at NormalZ. A new property
        /// needs an Order that puts it in the intended place in that sequence.
        /// </summary>
        [ReadOnly(true), Display(Name = "Start X", Order = 30)]
        [Category("Geometry")]
        public double StartX
        {
            get { return mStartX; }
            set { mStartX = value; }
        }

        private double mStartY;
        [ReadOnly(true), Display(Name = "Start Y", Order = 31)]
        [Category("Geometry")]
        public double StartY
        {
            get { return mStartY; }
            set { mStartY = value; }
        }

        private double mStartZ;
        [ReadOnly(true), Display(Name = "Start Z", Order = 32)]
        [Category("Geometry")]
        public double StartZ
        {
            get { return mStartZ; }
            set { mStartZ = value; }
        }

        private double mCenterX;
        [ReadOnly(true), Display(Name = "Center X", Order = 33)]
        [Category("Geometry")]
        public double CenterX
        {
            get { return mCenterX; }
            set { mCenterX = value; }
        }
        private double mCenterY;
        [ReadOnly(true), Display(Name = "Center Y", Order = 34)]
        [Category("Geometry")]
        public double CenterY
        {
            get { return mCenterY; }
            set { mCenterY = value; }
        }
        private double mCenterZ;
        [ReadOnly(true), Display(Name = "Center Z", Order = 35)]
        [Category("Geometry")]
        public double CenterZ
        {
            get { return mCenterZ; }
            set { mCenterZ = value; }
        }
        private double mEndX;
        [ReadOnly(true), Display(Name = "End X", Order = 36)]
        [Category("Geometry")]
        public double EndX
        {
            get { return mEndX; }
            set { mEndX = value; }
        }
        private double mEndY;
        [ReadOnly(true), Display(Name = "End Y", Order = 37)]
        [Category("Geometry")]
        public double EndY
        {
            get { return mEndY; }
            set { mEndY = value; }
        }

        private double mEndZ;
        [ReadOnly(true), Display(Name = "End Z", Order = 38)]
        [Category("Geometry")]
        public double EndZ
        {
            get { return mEndZ; }
            set { mEndZ = value; }
        }

        private double mRadius;
        [ReadOnly(true), Display(Name = "Radius", Order = 39)]
        [Category("Geometry")]
        public double Radius
        {
            get { return mRadius; }
            set { mRadius = value; }
        }
        
        /// <summary>
        /// StartAngle, EndAngle and TotalAngle are three separate fields. Nothing here derives
        /// TotalAngle from the other two, and the angles are in whatever unit the caller stores.
        /// </summary>
        private double mStartAngle;
        [ReadOnly(true), Display(Name = "Start angle", Order = 40)]
        [Category("Geometry")]
        public double StartAngle
        {
            get { return mStartAngle; }
            set { mStartAngle = value; }
        }

        private double mEndAngle;
        [ReadOnly(true), Display(Name = "End angle", Order = 41)]
        [Category("Geometry")]
        public double EndAngle
        {
            get { return mEndAngle; }
            set { mEndAngle = value; }
        }
        private double mTotalAngle;
        [ReadOnly(true), Display(Name = "Total angle", Order = 42)]
        [Category("Geometry")]
        public double TotalAngle
        {
            get { return mTotalAngle; }
            set { mTotalAngle = value; }
        }
        /// <summary>
        /// Length and Area are stored as given, not computed from Radius and TotalAngle, so they
        /// match the arc only if the caller computes them from the same values.
        /// </summary>
        private double mLength;
        [ReadOnly(true), Display(Name = "Arc length", Order = 43)]
        [Category("Geometry")]
        public double Length
        {
            get { return mLength; }
            set { mLength = value; }
        }

        private double mArea;
        [ReadOnly(true), Display(Name = "Area", Order = 44)]
        [Category("Geometry")]
        public double Area
        {
            get { return mArea; }
            set { mArea = value; }
        }

        /// <summary>
        /// The normal is kept as three independent components with no normalization, so it stays a
        /// zero vector if the caller never sets it.
        /// </summary>
        private double mNormalX;
        [ReadOnly(true), Display(Name = "NormalX", Order = 45)]
        [Category("Geometry")]
        public double NormalX
        {
            get { return mNormalX; }
            set { mNormalX = value; }
        }

        private double mNormalY;
        [ReadOnly(true), Display(Name = "NormalY", Order = 46)]
        [Category("Geometry")]
        public double NormalY
        {
            get { return mNormalY; }
            set { mNormalY = value; }
        }

        private double mNormalZ;
        [ReadOnly(true), Display(Name = "NormalZ", Order = 47)]
        [Category("Geometry")]
        public double NormalZ
        {
            get { return mNormalZ; }
            set { mNormalZ = value; }
        }
    }
}
