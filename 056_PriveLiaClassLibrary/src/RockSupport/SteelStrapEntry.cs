/*
 * Holds one steel-strap grid row and converts it to and from the steel-strap model object. The
 * constructor that takes a model object copies every value into private fields, including the
 * nested bolt technical specification. MakeModelObject and InitializeModelObject write those
 * fields back the other way. The date and time are stored as two fields that are joined again on
 * write. Process codes have commas replaced by dots when read from the model, when read through a
 * property, and when written to the model. CopyProcessData copies selected fields from another
 * row, depending on which process code column is named.
 */
using System;
using System.Linq;

using wrappers = structure;

namespace PriveLiaClassLibrary.RockSupport
{
    /// <summary>
    /// Holds the values inside a row in a SteelStrap grid,
    /// i e a representation of a BaseSteelStrap object.
    /// </summary>
    public class SteelStrapEntry : GridEntry
    {
        // Data fields.
        private double m_FromChainage = wrappers::BaseSupportWrapper.UndefinedDoubleValue;
        /// <summary>
        /// Chainages, lengths, counts and quantity start at the model's undefined sentinels, not
        /// zero. An empty row therefore writes "undefined" rather than a real zero measurement.
        /// </summary>
        private double m_ToChainage = wrappers::BaseSupportWrapper.UndefinedDoubleValue;
        /// <summary>
        /// Both fields start at DateTime.MinValue until a model object or the grid fills them.
        /// </summary>
        private DateTime m_Date = DateTime.MinValue;
        private DateTime m_Time = DateTime.MinValue;
        /// <summary>
        /// Sector boundaries, construction location and the type and protection codes have no
        /// initializer, so they default to 0.
        /// </summary>
        private int m_LeftSectorBoundary;
        private int m_RightSectorBoundary;
        private int m_ConstructionLocation;
        private double m_TotalLength = wrappers::BaseSupportWrapper.UndefinedDoubleValue;
        private int m_NumberOfSteelStraps = wrappers::BaseSupportWrapper.UndefinedIntValue;
        private int m_SteelStrapType;
        private int m_CorrosionProtectionSteelStraps;
        /// <summary>
        /// Process codes start empty rather than null. This means the Replace calls on them in
        /// InitializeModelObject and the getters have a string to work on.
        /// </summary>
        private string m_ProcessCodeBolts = "";
        private int m_NumberOfBolts = wrappers::BaseSupportWrapper.UndefinedIntValue;
        private int m_BoltType;
        private double m_BoltLength = wrappers::BaseSupportWrapper.UndefinedDoubleValue;
        private int m_CorrosionProtectionBolts;
        private string m_ProcessCodeConcrete = "";
        private double m_Quantity = wrappers::BaseSupportWrapper.UndefinedDoubleValue;

        // Constructor.
        public SteelStrapEntry()
        {
        }

        /// <summary>
        /// Make a SteelStrapEntry from a BaseSteelStrap
        /// </summary>
        /// <param name="other"></param>
        public SteelStrapEntry(wrappers::BaseSteelStrap other)
            : base(other)
        {
            // Each getter result is copied into the field of the same meaning. Nothing is
            // validated here; the validator does that later.
            this.m_FromChainage = other.GetFromChainage();
            this.m_ToChainage = other.GetToChainage();
            // The same DateTime feeds both fields. Date keeps only its calendar day, for example
            // 2.5 3:40 PM becomes midnight of that day, while Time keeps the full value. The two
            // are joined again through CombineDateAndTime on write.
            this.m_Date = other.GetDateTime().Date;
            this.m_Time = other.GetDateTime();
            this.m_LeftSectorBoundary = other.GetLeftSectorBoundary();
            this.m_RightSectorBoundary = other.GetRightSectorBoundary();
            // The ConstructionLocation enum is stored as its integer value, so the grid can bind
            // it as an int. InitializeModelObject casts it back.
            this.m_ConstructionLocation = (int)other.GetConstructionLocation();
            this.m_TotalLength = other.GetTotalLength();
            this.m_NumberOfSteelStraps = other.GetNumberOfSteelStraps();
            this.m_SteelStrapType = other.GetSteelStrapType();
            this.m_CorrosionProtectionSteelStraps = other.GetCorrosionProtection();
            // Commas become dots as the code is read in, so "1,2" is stored as "1.2".
            this.m_ProcessCodeBolts = ChangeCommasIntoDots(other.GetProcessCodeBolts());
            this.m_NumberOfBolts = other.GetNumberOfBolts();
            this.m_ProcessCodeConcrete = ChangeCommasIntoDots(other.GetProcessCodeConcrete());
            this.m_Quantity = other.GetQuantity();
            // Bolt length, type and corrosion protection live on the model's technical
            // specification object, not on the steel strap itself.
            wrappers::BoltTechnicalSpecification techSpec = other.GetTechnicalSpecification();
            this.m_BoltLength = techSpec.GetLength();
            this.m_BoltType = techSpec.GetBoltType();
            this.m_CorrosionProtectionBolts = techSpec.GetCorrosionProtection();
        }

        /// <summary>
        /// Initializes this entry with default values and values
        /// taken from the given template.
        /// </summary>
        /// <param name="template">The values taken from this object
        ///                        overrides the defaults.</param>
        internal void InitializeWithValuesFrom(SteelStrapEntry template)
        {
        }

        /// <summary>
        /// The template must be a SteelStrapEntry, or the cast throws. "ProcessCode" copies only
        /// the construction location. "ProcessCodeBolts" copies bolt type and length but not bolt
        /// corrosion protection. Any other name, including "ProcessCodeConcrete", copies nothing.
        /// </summary>
        public override void CopyProcessData(string processCodeName, GridEntry template)
        {
            SteelStrapEntry steelStrapEntry = (SteelStrapEntry)template;
            if (processCodeName == "ProcessCode")
            {
                m_ConstructionLocation = steelStrapEntry.ConstructionLocation;
            }
            else if (processCodeName == "ProcessCodeBolts")
            {
                m_BoltType = steelStrapEntry.BoltType;
                m_BoltLength = steelStrapEntry.BoltLength;
            }
        }

        /// <summary>
        /// The getter builds a new array on each access, so callers may change the array they get
        /// without affecting later reads.
        /// </summary>
        public override string[] ProcessCodePropertyNames
        {
            get
            {
                return new string[] {
                    "ProcessCode",
                    "ProcessCodeBolts",
                    "ProcessCodeConcrete"
                };
            }
        }

        /// <summary>
        /// Make a BaseSteelStrap from a SteelStrapEntry.
        /// </summary>
        /// <returns></returns>
        public wrappers::BaseSteelStrap MakeModelObject()
        {
            // Creates a new model object and fills it from this row; the caller owns the result.
            // The maker classes pass these objects to DisposeElements after use.
            wrappers::BaseSteelStrap modelObject = new wrappers::BaseSteelStrap();
            InitializeModelObject(modelObject);
            return modelObject;
        }

        private string ChangeCommasIntoDots(string oldString)
        {
            return oldString.Replace(",", ".");
        }

        /// <summary>
        /// Initialize a given BaseSteelStrap model object.
        /// </summary>
        /// <param name="mo"></param>
        public void InitializeModelObject(wrappers::BaseSteelStrap mo)
        {
            // The base class sets its shared values first, then the steel-strap values are set on
            // top.
            base.InitializeModelObject(mo);
            mo.SetFromChainage(m_FromChainage);
            mo.SetToChainage(m_ToChainage);
            mo.SetLeftSectorBoundary(m_LeftSectorBoundary);
            mo.SetRightSectorBoundary(m_RightSectorBoundary);
            // Recombines the two date and time fields split by the constructor.
            mo.SetDateTime(CombineDateAndTime(m_Date, m_Time));
            // The stored integer is cast back to the enum. An int with no matching enum member is
            // still passed through unchanged.
            mo.SetConstructionLocation((wrappers::ConstructionLocation)m_ConstructionLocation);
            mo.SetTotalLength(m_TotalLength);
            mo.SetNumberOfSteelStraps(m_NumberOfSteelStraps);
            mo.SetSteelStrapType(m_SteelStrapType);
            mo.SetCorrosionProtection(m_CorrosionProtectionSteelStraps);
            // Commas are replaced again on write, since the setters store raw grid input. For
            // example, a typed "3,5" reaches the model as "3.5".
            mo.SetProcessCodeBolts(ChangeCommasIntoDots(m_ProcessCodeBolts));
            mo.SetProcessCodeConcrete(ChangeCommasIntoDots(m_ProcessCodeConcrete));
            mo.SetQuantity(m_Quantity);
            mo.SetNumberOfBolts(m_NumberOfBolts);
            // Every steel strap written through this method gets its text placed below the
            // reference line, whatever the model held before.
            mo.SetTextPosition(wrappers::TextPosition.ACTIVITY_TEXT_POSITION_BELOW_REF_LINE);
            // The bolt values are set on the specification object the model returns. This mirrors
            // how the constructor reads them.
            wrappers::BoltTechnicalSpecification techSpec = mo.GetTechnicalSpecification();
            techSpec.SetLength(m_BoltLength);
            techSpec.SetBoltType(m_BoltType);
            techSpec.SetCorrosionProtection(m_CorrosionProtectionBolts);
        }

        // Properties
        public double FromChainage
        {
            get { return this.m_FromChainage; }
            set { this.m_FromChainage = value; }
        }

        public double ToChainage
        {
            get { return this.m_ToChainage; }
            set { this.m_ToChainage = value; }
        }

        public DateTime Date
        {
            get { return this.m_Date; }
            set { this.m_Date = value; }
        }

        public DateTime Time
        {
            get { return this.m_Time; }
            set { this.m_Time = value; }
        }

        public int LeftSectorBoundary
        {
            get { return this.m_LeftSectorBoundary; }
            set { this.m_LeftSectorBoundary = value; }
        }

        public int RightSectorBoundary
        {
            get { return this.m_RightSectorBoundary; }
            set { this.m_RightSectorBoundary = value; }
        }

        public int ConstructionLocation
        {
            get { return this.m_ConstructionLocation; }
            set { this.m_ConstructionLocation = value; }
        }

        public double TotalLength
        {
            get { return this.m_TotalLength; }
            set { this.m_TotalLength = value; }
        }

        public int NumberOfSteelStraps
        {
            get { return this.m_NumberOfSteelStraps; }
            set { this.m_NumberOfSteelStraps = value; }
        }

        public int SteelStrapType
        {
            get { return this.m_SteelStrapType; }
            set { this.m_SteelStrapType = value; }
        }

        public int CorrosionProtectionSteelStraps
        {
            get { return this.m_CorrosionProtectionSteelStraps; }
            set { this.m_CorrosionProtectionSteelStraps = value; }
        }

        public string ProcessCodeBolts
        {
            // The getter converts on read but the setter stores the raw value. The field can
            // therefore hold commas until the next read or model write.
            get { return ChangeCommasIntoDots(this.m_ProcessCodeBolts); }
            set { this.m_ProcessCodeBolts = value; }
        }

        public int NumberOfBolts
        {
            get { return this.m_NumberOfBolts; }
            set { this.m_NumberOfBolts = value; }
        }

        public int BoltType
        {
            get { return this.m_BoltType; }
            set { this.m_BoltType = value; }
        }

        public double BoltLength
        {
            get { return this.m_BoltLength; }
            set { this.m_BoltLength = value; }
        }

        public int CorrosionProtectionBolts
        {
            get { return this.m_CorrosionProtectionBolts; }
            set { this.m_CorrosionProtectionBolts = value; }
        }

        public string ProcessCodeConcrete
        {
            // Follows the same rule as ProcessCodeBolts: the value is stored raw and shown with
            // dots.
            get { return ChangeCommasIntoDots(this.m_ProcessCodeConcrete); }
            set { this.m_ProcessCodeConcrete = value; }
        }

        public double Quantity
        {
            get { return this.m_Quantity; }
            set { this.m_Quantity = value; }
        }
    }
}
