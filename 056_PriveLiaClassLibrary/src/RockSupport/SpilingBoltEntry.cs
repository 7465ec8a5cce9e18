/*
 * Holds one spiling bolt group as a grid row. It is copied from a RockSupportBoltGroup in the
 * constructor and written back by MakeModelObject or InitializeModelObject. The row has a single
 * chainage that becomes both the from- and to-chainage of the model, so validation errors for
 * those two model properties are folded into the one Chainage column. Bolt type, length, diameter
 * and corrosion protection are read from and written to the group's technical specification.
 * Several model values are fixed rather than edited: point direction, face location, an undefined
 * blast number and plate 0.
 */
using structure;
using System;


namespace PriveLiaClassLibrary.RockSupport
{
    class SpilingBoltEntry : GridEntry
    {
        #region Constructors & Initializers

        public SpilingBoltEntry()
        {}

        public SpilingBoltEntry(RockSupportBoltGroup bg)
            : base(bg)
        {
            m_BoltAngle = bg.GetAngle();
            m_CenterDistanceCircumference = bg.GetCenterDistanceCircumference();
            // Only the from-chainage is read. InitializeModelObject writes this same value to both
            // ends.
            m_Chainage = bg.GetFromChainage();
            m_DrillingDirection = bg.GetDrillingDirection();
            // Only the day is kept here. Its time of day comes from m_Time when the two are
            // recombined in InitializeModelObject.
            m_Date = bg.GetDateTime().Date;
            m_LeftSectorBoundary = bg.GetLeftSectorBoundary();
            m_NumberOfBolts = bg.GetNumberOfBolts();
            m_RightSectorBoundary = bg.GetRightSectorBoundary();
            m_Time = bg.GetDateTime();

            var boltTechnicalSpecification = bg.GetTechnicalSpecification();
            m_BoltDiameter = boltTechnicalSpecification.GetDiameter();
            m_BoltLength = boltTechnicalSpecification.GetLength();
            m_BoltType = boltTechnicalSpecification.GetBoltType();
            m_CorrosionProtection = boltTechnicalSpecification.GetCorrosionProtection();
        }

        /// <summary>
        /// A row made from a template inherits only its date. Every other field keeps its default.
        /// </summary>
        public void InitializeWithValuesFrom(SpilingBoltEntry template)
        {
            m_Date = template.Date;
        }

        /// <summary>
        /// Copies bolt type, length and diameter whatever processCodeName is; corrosion protection
        /// is not copied. The template must be a SpilingBoltEntry, or the cast throws.
        /// </summary>
        public override void CopyProcessData(string processCodeName, GridEntry template)
        {
            var templateWithSameType = (SpilingBoltEntry)template;
            m_BoltType = templateWithSameType.BoltType;
            m_BoltLength = templateWithSameType.BoltLength;
            m_BoltDiameter = templateWithSameType.BoltDiameter;
        }

        public RockSupportBoltGroup MakeModelObject()
        {
            var bg = new RockSupportBoltGroup();
            InitializeModelObject(bg);

            return bg;
        }

        /// <summary>
        /// The direction code is set before the base values, then the edited values, then the fixed
        /// construction location, blast number and plate.
        /// </summary>
        public void InitializeModelObject(RockSupportBoltGroup bg)
        {
            bg.SetDirectionCode(BoltDirection.Point);
            base.InitializeModelObject(bg);
            bg.SetAngle(m_BoltAngle);
            bg.SetCenterDistanceCircumference(m_CenterDistanceCircumference);
            bg.SetDrillingDirection(m_DrillingDirection);
            bg.SetFromChainage(m_Chainage);
            bg.SetToChainage(m_Chainage);
            bg.SetBlastNumber(BaseSupportWrapper.UndefinedIntValue);
            bg.SetLeftSectorBoundary(m_LeftSectorBoundary);
            bg.SetRightSectorBoundary(m_RightSectorBoundary);
            // Joins the day of m_Date with the hour, minute and second of m_Time, dropping
            // milliseconds.
            bg.SetDateTime(new DateTime(m_Date.Year, m_Date.Month, m_Date.Day, m_Time.Hour, m_Time.Minute, m_Time.Second));
            bg.SetNumberOfBolts(m_NumberOfBolts);
            bg.SetConstructionLocation(ConstructionLocation.Face);

            // The bolt specification values are written onto the object returned by the group's
            // GetTechnicalSpecification.
            var ts = bg.GetTechnicalSpecification();
            ts.SetDiameter(m_BoltDiameter);
            ts.SetLength(m_BoltLength);
            ts.SetBoltType(m_BoltType);
            ts.SetCorrosionProtection(m_CorrosionProtection);
            ts.SetPlate(0);
        }

        /// <summary>
        /// Validation reports chainage errors by model property name. A FromChainage error is shown
        /// on the Chainage column, and a ToChainage error is dropped because both come from the
        /// same value, so a bad chainage is reported once.
        /// </summary>
        public override void SetErrorMessageForProperty(string propertyName, string errorMsg)
        {
            var newPropertyName = propertyName;
            if(propertyName == "FromChainage")
                newPropertyName = "Chainage";
            else if(propertyName == "ToChainage")
                return;
            base.SetErrorMessageForProperty(newPropertyName, errorMsg);
        }
            

        #endregion
        #region Properties

        public double Chainage
        {
            get { return m_Chainage; }
            set { m_Chainage = value; }
        }

        public int DrillingDirection
        {
            get { return m_DrillingDirection; }
            set { m_DrillingDirection = value; }
        }

        public DateTime Date
        {
            get { return m_Date; }
            set { m_Date = value; }
        }

        public DateTime Time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public int LeftSectorBoundary
        {
            get { return m_LeftSectorBoundary; }
            set { m_LeftSectorBoundary = value; }
        }

        public int RightSectorBoundary
        {
            get { return m_RightSectorBoundary; }
            set { m_RightSectorBoundary = value; }
        }

        public int NumberOfBolts
        {
            get { return m_NumberOfBolts; }
            set { m_NumberOfBolts = value; }
        }

        public int BoltType
        {
            get { return m_BoltType; }
            set { m_BoltType = value; }
        }

        public double BoltLength
        {
            get { return m_BoltLength; }
            set { m_BoltLength = value; }
        }

        public double BoltDiameter
        {
            get { return m_BoltDiameter; }
            set { m_BoltDiameter = value; }
        }

        public double BoltAngle
        {
            get { return m_BoltAngle; }
            set { m_BoltAngle = value; }
        }

        public double CenterDistanceCircumference
        {
            get { return m_CenterDistanceCircumference; }
            set { m_CenterDistanceCircumference = value; }
        }

        public int CorrosionProtection
        {
            get { return m_CorrosionProtection; }
            set { m_CorrosionProtection = value; }
        }
        #endregion
        #region Private members

        /// <summary>
        /// Double fields start at the undefined marker. Unset int fields start at 0, except the
        /// bolt count.
        /// </summary>
        private double m_Chainage = BaseSupportWrapper.UndefinedDoubleValue;
        private int m_DrillingDirection;
        private DateTime m_Date= DateTime.MinValue;
        private DateTime m_Time = DateTime.MinValue;
        private int m_LeftSectorBoundary;
        private int m_RightSectorBoundary;
        /// <summary>
        /// The bolt count starts at Int32.MaxValue until it is loaded or edited.
        /// </summary>
        private int m_NumberOfBolts = Int32.MaxValue;
        private int m_BoltType;
        private double m_BoltLength = BaseSupportWrapper.UndefinedDoubleValue;
        private double m_BoltDiameter = BaseSupportWrapper.UndefinedDoubleValue;
        private double m_BoltAngle = BaseSupportWrapper.UndefinedDoubleValue;
        private double m_CenterDistanceCircumference = BaseSupportWrapper.UndefinedDoubleValue;
        private int m_CorrosionProtection;
        #endregion
    }
}
