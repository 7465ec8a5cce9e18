namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Options for the Merge Graph tool
    /// </summary>
    public class MergeOptions
    {
        #region -- Non-Public Members - Instance ---------------------------------
        /// <summary>
        /// All three tolerances are whole numbers. Nothing in this class limits their range, so
        /// zero or negative values are kept as given.
        /// </summary>
        private int m_GeometrySearchDistance;
        private int m_MaxConnectionPointVariance;
        private int m_QualityCorrectionAlertDistance;


        #endregion -- Non-Public Members - Instance ------------------------------

        #region -- Construction/Destruction --------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="MergeOptions"/> class.
        /// </summary>
        public MergeOptions()
        {
            // Calling Reset here gives a new instance the same defaults as an explicit reset: 7, 7
            // and 5.
            Reset();
        }

        #endregion -- Construction/Destruction -----------------------------------

        #region -- Public Methods ------------------------------------------------

        /// <summary>
        /// Resets all settings to default.
        /// </summary>
        public void Reset()
        {
            // These are the only default values. The constructor and Reset share them, so a change
            // here affects both.
            m_GeometrySearchDistance = 7;
            m_MaxConnectionPointVariance = 7;
            m_QualityCorrectionAlertDistance = 5;
        }

        /// <summary>
        /// Assign all settings from another instance.
        /// </summary>
        /// <param name="other"></param>
        public void Assign(MergeOptions other)
        {
            // This copies field by field, so a field added later must also be copied here or it
            // keeps its old value. A null other fails with NullReferenceException on the first
            // read.
            m_GeometrySearchDistance = other.m_GeometrySearchDistance;
            m_MaxConnectionPointVariance = other.m_MaxConnectionPointVariance;
            m_QualityCorrectionAlertDistance = other.m_QualityCorrectionAlertDistance;
        }

        #endregion -- Public Methods ---------------------------------------------

        #region -- Public Properties ---------------------------------------------

        /// <summary>
        /// Gets or sets the geometry search distance.
        /// </summary>
        /// <value>
        /// The geometry search distance.
        /// </value>
        public int GeometrySearchDistance { get { return m_GeometrySearchDistance; } set { m_GeometrySearchDistance = value; } }
        /// <summary>
        /// Gets or sets the maximum connection point variance.
        /// </summary>
        /// <value>
        /// The maximum connection point variance.
        /// </value>
        public int MaxConnectionPointVariance { get { return m_MaxConnectionPointVariance; } set { m_MaxConnectionPointVariance = value; } }
        /// <summary>
        /// Gets or sets the quality correction alert distance.
        /// </summary>
        /// <value>
        /// The quality correction alert distance.
        /// </value>
        public int QualityCorrectionAlertDistance { get { return m_QualityCorrectionAlertDistance; } set { m_QualityCorrectionAlertDistance = value; } }


        #endregion -- Public Properties ------------------------------------------
    }

}
