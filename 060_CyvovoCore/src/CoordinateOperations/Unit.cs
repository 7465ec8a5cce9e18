namespace Cyvovo.Core.CoordinateOperations
{
    /// <summary>
    /// The length unit of the coordinates of a coordinate system.
    /// </summary>
    public enum Unit
    {
        Unknown = 0,
        Metre = 1,
        /// <summary>The US survey foot, 1200/3937 m.</summary>
        USSurveyFoot = 2,
        /// <summary>The international foot, 0.3048 m.</summary>
        InternationalFoot = 3,
        /// <summary>The French foot, 0.32483939 m.</summary>
        FrenchFoot = 4,

        Meters = Metre,
        USFoot = USSurveyFoot,
        UKFoot = InternationalFoot,
    }
}
