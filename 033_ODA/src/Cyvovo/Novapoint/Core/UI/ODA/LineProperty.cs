/*
 * Holds the geometry of a straight line as read-only display values: start and end points, the
 * delta on each axis, length and angle. The properties are plain pass-throughs to their fields,
 * all in the Geometry category with Orders 30 to 40, and none of them computes anything.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    public class LineProperty : EntityProperty
    {
        private double mStartX;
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

        private double mEndX;
        [ReadOnly(true), Display(Name = "End X", Order = 33)]
        [Category("Geometry")]
        public double EndX
        {
            get { return mEndX; }
            set { mEndX = value; }
        }

        private double mEndY;
        [ReadOnly(true), Display(Name = "End Y", Order = 34)]
        [Category("Geometry")]
        public double EndY
        {
            get { return mEndY; }
            set { mEndY = value; }
        }

        private double mEndZ;
        [ReadOnly(true), Display(Name = "End Z", Order = 35)]
        [Category("Geometry")]
        public double EndZ
        {
            get { return mEndZ; }
            set { mEndZ = value; }
        }
        /// <summary>
        /// DeltaX, DeltaY and DeltaZ are stored, not derived from the start and end points. With
        /// start (1, 2, 0) and end (4, 6, 0), a consistent caller would set deltas of 3, 4 and 0
        /// and a Length of 5, but the class accepts any values.
        /// </summary>
        private double mDeltaX;
        [ReadOnly(true), Display(Name = "Delta X", Order = 36)]
        [Category("Geometry")]
        public double DeltaX
        {
            get { return mDeltaX; }
            set { mDeltaX = value; }
        }
        private double mDeltaY;
        [ReadOnly(true), Display(Name = "Delta Y", Order = 37)]
        [Category("Geometry")]
        public double DeltaY
        {
            get { return mDeltaY; }
            set { mDeltaY = value; }
        }
        private double mDeltaZ;
        [ReadOnly(true), Display(Name = "Delta Z", Order = 38)]
        [Category("Geometry")]
        public double DeltaZ
        {
            get { return mDeltaZ; }
            set { mDeltaZ = value; }
        }
        /// <summary>
        /// Length is separate from the deltas, so changing an end point later leaves Length and the
        /// deltas stale until they are set again.
        /// </summary>
        private double mLength;
        [ReadOnly(true), Display(Name = "Length", Order = 39)]
        [Category("Geometry")]
        public double Length
        {
            get { return mLength; }
            set { mLength = value; }
        }
        
        /// <summary>
        /// Angle is a single stored number whose unit and reference direction come from the caller.
        /// The class does not compute it from DeltaX and DeltaY.
        /// </summary>
        private double mAngle;
        [ReadOnly(true), Display(Name = "Angle", Order = 40)]
        [Category("Geometry")]
        public double Angle
        {
            get { return mAngle; }
            set { mAngle = value; }
        }
    }
}
