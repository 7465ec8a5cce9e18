namespace Cyvovo.Core.CoordinateOperations
{
    using Cyvovo.Core.UnitTransformation;

    /// <summary>
    /// Names and sizes of coordinate units.
    /// </summary>
    public static class UnitExtensions
    {
        /// <summary>
        /// The name of the unit as shown to the user, e.g. "US survey foot".
        /// </summary>
        public static string Translated(this Unit unit)
        {
            switch (unit)
            {
                case Unit.Metre:
                    return "Metre";
                case Unit.USSurveyFoot:
                    return "US survey foot";
                case Unit.InternationalFoot:
                    return "International foot";
                case Unit.FrenchFoot:
                    return "French foot";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Length of the unit in metres; 1 for an unknown unit.
        /// </summary>
        public static double MetresPerUnit(this Unit unit)
        {
            switch (unit)
            {
                case Unit.USSurveyFoot:
                    return LengthFactors.USSurveyFoot;
                case Unit.InternationalFoot:
                    return LengthFactors.InternationalFoot;
                case Unit.FrenchFoot:
                    return LengthFactors.FrenchFoot;
                default:
                    return LengthFactors.Metre;
            }
        }
    }
}
