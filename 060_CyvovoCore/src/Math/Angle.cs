using System;

namespace Cyvovo.Core.Math
{
    /// <summary>
    /// An angle, kept in radians and read or set in either radians or degrees.
    /// </summary>
    [Serializable]
    public struct Angle
    {
        /// <summary>The angle in radians.</summary>
        public double Radians { get; set; }

        /// <summary>The angle in degrees.</summary>
        public double Degrees
        {
            get { return Radians * 180.0 / System.Math.PI; }
            set { Radians = value * System.Math.PI / 180.0; }
        }

        public static Angle FromRadians(double radians) => new Angle { Radians = radians };

        public override string ToString() => $"{Degrees}°";
    }
}
