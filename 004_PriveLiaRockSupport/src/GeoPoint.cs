/*
 * Wraps a structure.GeoPoint and exposes its chainage and angle as editable properties. Each
 * getter and setter forwards to the wrapped point.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace PriveLia.RockSupport
{
    [TypeConverter(typeof(GeoPointTypeConverter))]
    public class GeoPoint
    {
        protected structure.GeoPoint m_wrapper;
        [Browsable(false)]
        public structure.GeoPoint Wrapper
        {
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        #region Property Accessors

        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after this value
        /// changes.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public double ChainageNumber
        {
            get { return Wrapper.GetChainage() ; }
            set { Wrapper.SetChainage(value); }
        }

        [RefreshProperties(RefreshProperties.All)]
        public double Angle
        {
            get { return Wrapper.GetAngle() ; }
            set { Wrapper.SetAngle(value); }
        }

        # endregion

        public GeoPoint()
        {
            m_wrapper = new structure.GeoPoint();
        }

        public GeoPoint(double dChainage, double dAngle)
        {
            m_wrapper = new structure.GeoPoint(dChainage, dAngle);
        }

        public GeoPoint(structure.GeoPoint src)
        {
            m_wrapper = src;
        }

        public override String ToString()
        {
            // Chainage is shown with three decimals and the angle with none, so 12.3456 and 90.4
            // give "Chainage=12.346 Angle=90".
            return String.Format("{0}={1:F3} {2}={3:F0}", "Chainage", ChainageNumber, "Angle", Angle); ;
        }
    }
}
