namespace Cyvovo.Core.UnitConfiguration
{
    using System;
    using Cyvovo.Core.UnitTransformation;
    using Cyvovo.Core.UnitTransformationWrapper;

    /// <summary>
    /// The one unit configuration of the application: the unit system values are shown in and
    /// the foot that "foot" means. Every <see cref="Units"/> reads it.
    /// </summary>
    public class UnitConfigurationManager
    {
        private static readonly UnitConfigurationManager m_Instance = new UnitConfigurationManager();

        private UnitSystem m_UnitSystem = UnitSystem.SI;
        private FootType m_DefaultFootType = FootType.USSurvey;

        private UnitConfigurationManager()
        {
        }

        public static UnitConfigurationManager GetInstance()
        {
            return m_Instance;
        }

        /// <summary>
        /// The unit system values are shown in.
        /// </summary>
        public UnitSystem UnitSystem
        {
            get { return m_UnitSystem; }
            set { m_UnitSystem = value; }
        }

        /// <summary>
        /// The foot that <see cref="DistanceType.Foot"/> means.
        /// </summary>
        public FootType DefaultFootType
        {
            get { return m_DefaultFootType; }
        }

        public void SetDefaultFootType(FootType footType)
        {
            m_DefaultFootType = footType;
        }

        /// <summary>
        /// Length of the configured foot in metres.
        /// </summary>
        public double FootFactor
        {
            get { return m_DefaultFootType == FootType.International ? LengthFactors.InternationalFoot : LengthFactors.USSurveyFoot; }
        }

        /// <summary>
        /// The distance unit values are shown in: metres for SI, feet for US customary.
        /// </summary>
        public DistanceType GetDisplayUnitForDistance()
        {
            return m_UnitSystem == UnitSystem.US ? DistanceType.Foot : DistanceType.Meter;
        }

        /// <summary>
        /// Sets the unit system from a command line argument ("SI" or "US", any case).
        /// </summary>
        /// <returns>False when the argument names no unit system.</returns>
        public bool SetUnitSystemFromArgument(string argument)
        {
            UnitSystem unitSystem;
            if (string.IsNullOrWhiteSpace(argument)
                || !Enum.TryParse(argument.Trim(), true, out unitSystem)
                || !Enum.IsDefined(typeof(UnitSystem), unitSystem)
                || unitSystem == UnitSystem.AlwaysAsk)
            {
                return false;
            }

            m_UnitSystem = unitSystem;
            return true;
        }
    }
}
