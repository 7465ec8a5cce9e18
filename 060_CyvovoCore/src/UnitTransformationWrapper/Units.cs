namespace Cyvovo.Core.UnitTransformationWrapper
{
    using Cyvovo.Core.UnitConfiguration;

    /// <summary>
    /// Entry to the unit conversions and unit texts for distances, areas and volumes, all
    /// following the application's unit configuration.
    /// </summary>
    public class Units
    {
        private readonly DistanceUnits m_Distance = new DistanceUnits();
        private readonly AreaUnits m_Area = new AreaUnits();
        private readonly VolumeUnits m_Volume = new VolumeUnits();

        public DistanceUnits Distance
        {
            get { return m_Distance; }
        }

        public AreaUnits Area
        {
            get { return m_Area; }
        }

        public VolumeUnits Volume
        {
            get { return m_Volume; }
        }

        /// <summary>
        /// The application's unit configuration.
        /// </summary>
        public UnitConfigurationManager Configuration
        {
            get { return UnitConfigurationManager.GetInstance(); }
        }
    }
}
