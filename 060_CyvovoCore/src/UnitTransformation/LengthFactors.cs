namespace Cyvovo.Core.UnitTransformation
{
    /// <summary>
    /// Length units in metres: the exact factors every unit conversion and every coordinate
    /// reference system unit rests on. A length in a unit times its factor gives metres.
    /// </summary>
    public static class LengthFactors
    {
        public const double Metre = 1.0;
        public const double Millimetre = 0.001;
        public const double Centimetre = 0.01;
        public const double Kilometre = 1000.0;

        /// <summary>
        /// The international foot, exactly 0.3048 m.
        /// </summary>
        public const double InternationalFoot = 0.3048;

        /// <summary>
        /// The US survey foot, exactly 1200/3937 m.
        /// </summary>
        public const double USSurveyFoot = 1200.0 / 3937.0;

        /// <summary>
        /// The French foot (pied du roi), 0.32483939 m.
        /// </summary>
        public const double FrenchFoot = 0.32483939;

        public const double Inch = 0.0254;
        public const double Yard = 0.9144;
        public const double Mile = 1609.344;

        /// <summary>
        /// Converts a value from one unit to another, each given by its factor in metres.
        /// </summary>
        public static double Convert(double value, double fromFactor, double toFactor)
        {
            if (fromFactor == toFactor)
                return value;
            return value * fromFactor / toFactor;
        }
    }
}
