namespace Cyvovo.Core.UnitTransformationWrapper
{
    /// <summary>
    /// Which foot <see cref="DistanceType.Foot"/> means.
    /// </summary>
    public enum FootType
    {
        /// <summary>The US survey foot, 1200/3937 m.</summary>
        USSurvey,
        /// <summary>The international foot, 0.3048 m.</summary>
        International,
    }
}
