/*
 * Holds the geometry of a circle as plain read-only display values: center point, radius,
 * diameter, circumference, area and a normal vector. Every property passes straight through to its
 * backing field, and each carries ReadOnly(true), a Display name with an Order from 30 to 39, and
 * the Geometry category.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    /// <summary>
    /// Has the same center, radius, area and normal members as ArcProperty, but with its own Order
    /// numbers, so equal labels do not share a position across the two classes; Center X is 30 here
    /// and 33 in ArcProperty.
    /// </summary>
    public class CircleProperty : EntityProperty
    {
        private double mCenterX;
        [ReadOnly(true), Display(Name = "Center X", Order = 30)]
        [Category("Geometry")]
        public double CenterX
        {
            get { return mCenterX; }
            set { mCenterX = value; }
        }
        private double mCenterY;
        [ReadOnly(true), Display(Name = "Center Y", Order = 31)]
        [Category("Geometry")]
        public double CenterY
        {
            get { return mCenterY; }
            set { mCenterY = value; }
        }
        private double mCenterZ;
        [ReadOnly(true), Display(Name = "Center Z", Order = 32)]
        [Category("Geometry")]
        public double CenterZ
        {
            get { return mCenterZ; }
            set { mCenterZ = value; }
        }
        /// <summary>
        /// Radius, Diameter, Circumference and Area are four stored values with no link between
        /// them. Setting Radius to 2 leaves Diameter at 0 until the caller also sets it to 4.
        /// </summary>
        private double mRadius;
        [ReadOnly(true), Display(Name = "Radius", Order = 33)]
        [Category("Geometry")]
        public double Radius
        {
            get { return mRadius; }
            set { mRadius = value; }
        }
        private double mDiameter;
        [ReadOnly(true), Display(Name = "Diameter", Order = 34)]
        [Category("Geometry")]
        public double Diameter
        {
            get { return mDiameter; }
            set { mDiameter = value; }
        }
        
        private double mCircumference;
        [ReadOnly(true), Display(Name = "Circumference", Order = 35)]
        [Category("Geometry")]
        public double Circumference
        {
            get { return mCircumference; }
            set { mCircumference = value; }
        }

        private double mArea;
        [ReadOnly(true), Display(Name = "Area", Order = 36)]
        [Category("Geometry")]
        public double Area
        {
            get { return mArea; }
            set { mArea = value; }
        }

        /// <summary>
        /// The normal takes the last three Order slots, 37 to 39, so it is listed after all the
        /// measured values.
        /// </summary>
        private double mNormalX;
        [ReadOnly(true), Display(Name = "Normal X", Order = 37)]
        [Category("Geometry")]
        public double NormalX
        {
            get { return mNormalX; }
            set { mNormalX = value; }
        }
        private double mNormalY;
        [ReadOnly(true), Display(Name = "Normal Y", Order = 38)]
        [Category("Geometry")]
        public double NormalY
        {
            get { return mNormalY; }
            set { mNormalY = value; }
        }

        private double mNormalZ;
        [ReadOnly(true), Display(Name = "Normal Z", Order = 39)]
        [Category("Geometry")]
        public double NormalZ
        {
            get { return mNormalZ; }
            set { mNormalZ = value; }
        }
    }
}
