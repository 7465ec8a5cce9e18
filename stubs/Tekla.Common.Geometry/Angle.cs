// Stand-in for Tekla.Common.Geometry: Angle (Tekla.Common.Geometry), written from what our callers use.
using System;
using System.Globalization;

namespace Tekla.Common.Geometry
{
    /// <summary>
    /// An angle, kept in radians.
    /// </summary>
    public struct Angle
    {
        private Angle(double radians)
        {
            Radians = radians;
        }

        public double Radians { get; private set; }

        public static Angle FromRadians(double radians)
        {
            return new Angle(radians);
        }

        public static Angle FromDegrees(double degrees)
        {
            return new Angle(degrees * Math.PI / 180.0);
        }

        public override string ToString()
        {
            return Radians.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
