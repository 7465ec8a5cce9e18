/*
 * Holds one sprayed-ribs record as a grid row. The constructor copies a BaseSprayedRibs, the
 * properties expose the values, and MakeModelObject or InitializeModelObject writes them back. The
 * three extra process code strings are changed from commas to dots when loaded, set, read, and
 * written to the model, so a code typed as "2,1" is kept as "2.1". ProcessCodePropertyNames lists
 * the four process code columns, and CopyProcessData uses positions 0 and 2 of that list to choose
 * which settings to copy from another row. Bolt type, length and corrosion protection are kept in
 * the technical specification.
 */
using structure;
using System;


namespace PriveLiaClassLibrary.RockSupport
{
    class SprayedRibsEntry : GridEntry
    {
        #region Constructors & Initializers

        public SprayedRibsEntry()
        {}

        public SprayedRibsEntry(BaseSprayedRibs sr)
            : base(sr)
        {
            m_Date = sr.GetDateTime().Date;
            m_FromChainage = sr.GetFromChainage();
            m_NumberOfSprayedRibs = sr.GetNumberOfSprayedRibs();
            m_NumberOfRebarsLayer1 = sr.GetNumberOfRebarsLayer1();
            m_NumberOfRebarsLayer2 = sr.GetNumberOfRebarsLayer2();
            m_RibWidth = sr.GetRibWidth();
            m_RibThickness = sr.GetRibThickness();
            // The model's bolt count is held here as the number of bolts per rib.
            m_NumberOfBoltsPerRib = sr.GetNumberOfBolts();
            m_Time = sr.GetDateTime();
            m_ToChainage = sr.GetToChainage();
            m_ExtraCosts = sr.GetExtraCosts();
            m_ConstructionLocation = (int)sr.GetConstructionLocation();
            // Process codes are converted to dot form as soon as they are loaded.
            m_ProcessCodeReinforcement = ChangeCommasIntoDots(sr.GetProcessCodeReinforcement());
            m_Reinforcement = sr.GetReinforcement();
            m_ProcessCodeBolts = ChangeCommasIntoDots(sr.GetProcessCodeBolts());
            m_ProcessCodeConcrete = ChangeCommasIntoDots(sr.GetProcessCodeConcrete());
            m_Quantity = sr.GetQuantity();

            // Only length, type and corrosion protection are taken from the specification; a bolt
            // diameter is not read.
            var technicalSpecification = sr.GetTechnicalSpecification();
            m_BoltLength = technicalSpecification.GetLength();
            m_BoltType = technicalSpecification.GetBoltType();
            m_CorrosionProtection = technicalSpecification.GetCorrosionProtection();
        }



        public override TextPosition DefaultTextPosition { get { return TextPosition.MiddleRight; } }


        internal void InitializeWithValuesFrom(SprayedRibsEntry template)
        {}

        /// <summary>
        /// Builds a new string one character at a time, turning each comma into a dot, so "3,4,1"
        /// becomes "3.4.1". An empty input returns an empty string, and a null input throws
        /// NullReferenceException at Length.
        /// </summary>
        private string ChangeCommasIntoDots(string oldString)
        {
            string newString = "";
            for (int i = 0; i < oldString.Length; i++)
            {
                if (',' == oldString[i])
                    newString = newString + ".";
                else
                    newString = newString + oldString[i].ToString();
            }
            return newString;
        }

        /// <summary>
        /// First converts the template's own ProcessCode to dot form, which changes the template
        /// itself. A name equal to entry 0, "ProcessCode", copies the construction location. A name
        /// equal to entry 2, "ProcessCodeBolts", copies bolt type and length. The other two names
        /// copy nothing. The template must be a SprayedRibsEntry, or the cast throws.
        /// </summary>
        public override void CopyProcessData(string processCodeName, GridEntry template)
        {
            template.ProcessCode = ChangeCommasIntoDots(template.ProcessCode);

            var templateWithSameType = (SprayedRibsEntry)template;
            if(processCodeName == ProcessCodePropertyNames[0])
                m_ConstructionLocation = templateWithSameType.ConstructionLocation;
            else if(processCodeName == ProcessCodePropertyNames[2])
            {
                m_BoltType = templateWithSameType.BoltType;
                m_BoltLength = templateWithSameType.BoltLength;
            }
        }

        /// <summary>
        /// A new array is returned on each read. The order matters because CopyProcessData compares
        /// against positions 0 and 2.
        /// </summary>
        public override string[] ProcessCodePropertyNames
        {
            get
            {
                return new string[]
                {
                    "ProcessCode", // Sprayed rib
                    "ProcessCodeReinforcement", 
                    "ProcessCodeBolts",
                    "ProcessCodeConcrete", 
                };
            }
        }

        public BaseSprayedRibs MakeModelObject()
        {
            var sr = new BaseSprayedRibs();
            InitializeModelObject(sr);

            return sr;
        }

        /// <summary>
        /// The base values are written first, then the rib values, and finally the bolt values on
        /// the object returned by GetTechnicalSpecification. No diameter is written.
        /// </summary>
        public void InitializeModelObject(BaseSprayedRibs sr )
        {
            base.InitializeModelObject(sr);
            sr.SetConstructionLocation((ConstructionLocation)m_ConstructionLocation);
            // Joins the day of m_Date with the hour, minute and second of m_Time, dropping
            // milliseconds.
            sr.SetDateTime(new DateTime(m_Date.Year, m_Date.Month, m_Date.Day, m_Time.Hour, m_Time.Minute, m_Time.Second));
            sr.SetFromChainage(m_FromChainage);
            sr.SetNumberOfSprayedRibs(m_NumberOfSprayedRibs);
            sr.SetNumberOfRebarsLayer1(m_NumberOfRebarsLayer1);
            sr.SetNumberOfRebarsLayer2(m_NumberOfRebarsLayer2);
            sr.SetRibWidth(m_RibWidth);
            sr.SetRibThickness(m_RibThickness);
            // The bolts-per-rib value goes to the model's SetNumberOfBolts.
            sr.SetNumberOfBolts(m_NumberOfBoltsPerRib);
            sr.SetToChainage(m_ToChainage);
            sr.SetProcessCodeReinforcement(ChangeCommasIntoDots(m_ProcessCodeReinforcement));
            sr.SetExtraCosts(m_ExtraCosts);
            sr.SetProcessCodeBolts(ChangeCommasIntoDots(m_ProcessCodeBolts));
            sr.SetProcessCodeConcrete(ChangeCommasIntoDots(m_ProcessCodeConcrete));
            sr.SetQuantity(m_Quantity);
            sr.SetReinforcement(m_Reinforcement);

            var technicalSpecification = sr.GetTechnicalSpecification();
            technicalSpecification.SetLength(m_BoltLength);
            technicalSpecification.SetBoltType(m_BoltType);
            technicalSpecification.SetCorrosionProtection(m_CorrosionProtection);
        }


        #endregion
        #region Properties

        public double FromChainage
        {
            get { return m_FromChainage; }
            set { m_FromChainage = value; }
        }

        public double ToChainage
        {
            get { return m_ToChainage; }
            set { m_ToChainage = value; }
        }

        public DateTime Date
        {
            get {  return m_Date; }
            set { m_Date = value; }
        }

        public DateTime Time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }
        
        public int NumberOfSprayedRibs
        {
            get { return m_NumberOfSprayedRibs; }
            set { m_NumberOfSprayedRibs = value; }
        }

        public int ConstructionLocation
        {
            get { return m_ConstructionLocation; }
            set { m_ConstructionLocation = value; }
        }

        public int NumberOfRebarsLayer1
        {
            get { return m_NumberOfRebarsLayer1; }
            set { m_NumberOfRebarsLayer1 = value; }
        }

        public int NumberOfRebarsLayer2
        {
            get { return m_NumberOfRebarsLayer2; }
            set { m_NumberOfRebarsLayer2 = value; }
        }

        public double RibWidth
        {
            get { return m_RibWidth; }
            set { m_RibWidth = value; }
        }

        public double RibThickness
        {
            get { return m_RibThickness; }
            set { m_RibThickness = value; }
        }

        public int ExtraCosts
        {
            get { return m_ExtraCosts; }
            set { m_ExtraCosts = value; }
        }

        /// <summary>
        /// Both the getter and the setter convert to dot form, so the value reads with dots whether
        /// it came from the constructor, the setter or the default.
        /// </summary>
        public string ProcessCodeReinforcement
        {
            get { return ChangeCommasIntoDots(m_ProcessCodeReinforcement); }
            set { m_ProcessCodeReinforcement = ChangeCommasIntoDots(value); }
        }

        public double Reinforcement
        {
            get { return m_Reinforcement; }
            set { m_Reinforcement = value; }
        }

        public string ProcessCodeBolts
        {
            get { return ChangeCommasIntoDots(m_ProcessCodeBolts); }
            set { m_ProcessCodeBolts = ChangeCommasIntoDots(value); }
        }

        public int NumberOfBoltsPerRib
        {
            get { return m_NumberOfBoltsPerRib; }
            set { m_NumberOfBoltsPerRib = value; }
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

        public int CorrosionProtection
        {
            get { return m_CorrosionProtection; }
            set { m_CorrosionProtection = value; }
        }

        public string ProcessCodeConcrete
        {
            get { return ChangeCommasIntoDots(m_ProcessCodeConcrete); }
            set { m_ProcessCodeConcrete = ChangeCommasIntoDots(value); }
        }

        public double Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        #endregion
        #region Private members

        private double m_FromChainage = BaseSupportWrapper.UndefinedDoubleValue;
        private double m_ToChainage = BaseSupportWrapper.UndefinedDoubleValue;
        private DateTime m_Date = DateTime.MinValue;
        private DateTime m_Time = DateTime.MinValue;
        /// <summary>
        /// Int and double fields start at the undefined markers. Construction location, bolt type
        /// and corrosion protection start at 0, and the process code strings start empty.
        /// </summary>
        private int m_NumberOfSprayedRibs = BaseSupportWrapper.UndefinedIntValue;
        private int m_ConstructionLocation;
        private int m_NumberOfRebarsLayer1 = BaseSupportWrapper.UndefinedIntValue;
        private int m_NumberOfRebarsLayer2 = BaseSupportWrapper.UndefinedIntValue;
        private double m_RibWidth = BaseSupportWrapper.UndefinedDoubleValue;
        private double m_RibThickness = BaseSupportWrapper.UndefinedDoubleValue;
        private int m_ExtraCosts = BaseSupportWrapper.UndefinedIntValue;
        private string m_ProcessCodeReinforcement = "";
        private double m_Reinforcement = BaseSupportWrapper.UndefinedDoubleValue;
        private string m_ProcessCodeBolts = "";
        private int m_NumberOfBoltsPerRib = BaseSupportWrapper.UndefinedIntValue;
        private int m_BoltType;
        private double m_BoltLength = BaseSupportWrapper.UndefinedDoubleValue;
        private int m_CorrosionProtection;
        private string m_ProcessCodeConcrete = "";
        private double m_Quantity = BaseSupportWrapper.UndefinedDoubleValue;
        #endregion
    }
}
