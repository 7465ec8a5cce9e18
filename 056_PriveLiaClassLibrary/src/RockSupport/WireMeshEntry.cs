/*
 * Holds one wire-mesh grid row and converts it to and from the wire-mesh model object. The
 * constructor that takes a model object copies each value into a private field.
 * InitializeModelObject writes the fields back, splitting date and time on read and recombining
 * them on write. CopyProcessData copies the construction location from another row, whichever
 * process code is named. Wire diameter and mesh width are stored as doubles but shown to the grid
 * as integers.
 */
using System;
using System.Linq;

using wrappers = structure;

namespace PriveLiaClassLibrary.RockSupport
{
    /// <summary>
    /// Holds the values inside a row in a WireMesh grid,
    /// i e a representation of a BaseWireMesh object.
    /// </summary>
    public class WireMeshEntry : GridEntry
    {
        // Data fields.
        private double m_FromChainage = wrappers::BaseSupportWrapper.UndefinedDoubleValue;
        private double m_ToChainage = wrappers::BaseSupportWrapper.UndefinedDoubleValue;
        /// <summary>
        /// Date and Time start at DateTime.MinValue until filled from a model object or by the
        /// grid.
        /// </summary>
        private DateTime m_Date = DateTime.MinValue;
        private DateTime m_Time = DateTime.MinValue;
        /// <summary>
        /// These fields have no initializer, so they start at 0.
        /// </summary>
        private int m_LeftSectorBoundary;
        private int m_RightSectorBoundary;
        private int m_ConstructionLocation;
        private double m_Area = wrappers::BaseSupportWrapper.UndefinedDoubleValue;
        private int m_CorrosionProtection;
        private int m_RockSupportMaterialType;
        /// <summary>
        /// These double fields start from the model's undefined int sentinel, converted to double,
        /// while the other doubles use the undefined double sentinel.
        /// </summary>
        private double m_WireDiameter = wrappers::BaseSupportWrapper.UndefinedIntValue;
        private double m_MeshWidth = wrappers::BaseSupportWrapper.UndefinedIntValue;

        // Constructor.
        public WireMeshEntry()
        {
        }

        /// <summary>
        /// Make a WireMeshEntry from a BaseWireMesh
        /// </summary>
        /// <param name="other"></param>
        public WireMeshEntry(wrappers::BaseWireMesh other)
            : base(other)
        {
            this.m_FromChainage = other.GetFromChainage();
            this.m_ToChainage = other.GetToChainage();
            // Date keeps only the calendar day of the model's DateTime, while Time keeps the full
            // value. Both go back through CombineDateAndTime on write.
            this.m_Date = other.GetDateTime().Date;
            this.m_Time = other.GetDateTime();
            this.m_LeftSectorBoundary = other.GetLeftSectorBoundary();
            this.m_RightSectorBoundary = other.GetRightSectorBoundary();
            // The ConstructionLocation enum is stored as an int for the grid and cast back in
            // InitializeModelObject.
            this.m_ConstructionLocation = (int)other.GetConstructionLocation();
            this.m_Area = other.GetArea();
            this.m_CorrosionProtection = other.GetCorrosionProtection();
            this.m_RockSupportMaterialType = other.GetRockSupportMaterialType();
            // Diameter and width are kept as full doubles here. Only the properties below truncate
            // them.
            this.m_WireDiameter = other.GetWireDiameter();
            this.m_MeshWidth = other.GetMeshWidth();
        }

        /// <summary>
        /// Initializes this entry with default values and values
        /// taken from the given template.
        /// </summary>
        /// <param name="template">The values taken from this object
        ///                        overrides the defaults.</param>
        internal void InitializeWithValuesFrom(WireMeshEntry template)
        {
        }

        /// <summary>
        /// The processCodeName argument is not consulted, so any process code copies the
        /// construction location. The template must be a WireMeshEntry or the cast throws.
        /// </summary>
        public override void CopyProcessData(string processCodeName, GridEntry template)
        {
            WireMeshEntry entry = (WireMeshEntry)template;
            m_ConstructionLocation = entry.ConstructionLocation;
        }

        /// <summary>
        /// Make a BaseWireMesh from a WireMeshEntry.
        /// </summary>
        /// <returns></returns>
        public wrappers::BaseWireMesh MakeModelObject()
        {
            // The caller owns the new model object. The maker class passes such objects to
            // DisposeElements after use.
            wrappers::BaseWireMesh modelObject = new wrappers::BaseWireMesh();
            InitializeModelObject(modelObject);
            return modelObject;
        }

        /// <summary>
        /// Initialize a given BaseWireMesh model object.
        /// </summary>
        /// <param name="mo"></param>
        public void InitializeModelObject(wrappers::BaseWireMesh mo)
        {
            // The base class sets its shared values before the wire-mesh values are applied.
            base.InitializeModelObject(mo);
            mo.SetFromChainage(m_FromChainage);
            mo.SetToChainage(m_ToChainage);
            mo.SetLeftSectorBoundary(m_LeftSectorBoundary);
            mo.SetRightSectorBoundary(m_RightSectorBoundary);
            // Rejoins the date and time fields that the constructor split apart.
            mo.SetDateTime(CombineDateAndTime(m_Date, m_Time));
            mo.SetConstructionLocation((wrappers::ConstructionLocation)m_ConstructionLocation);
            mo.SetArea(m_Area);
            mo.SetCorrosionProtection(m_CorrosionProtection);
            mo.SetRockSupportMaterialType(m_RockSupportMaterialType);
            mo.SetWireDiameter(m_WireDiameter);
            mo.SetMeshWidth(m_MeshWidth);
            // Every wire mesh written through this method gets its text placed below the reference
            // line.
            mo.SetTextPosition(wrappers::TextPosition.ACTIVITY_TEXT_POSITION_BELOW_REF_LINE);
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

        public double Area
        {
            get { return this.m_Area; }
            set { this.m_Area = value; }
        }

        public int CorrosionProtection
        {
            get { return this.m_CorrosionProtection; }
            set { this.m_CorrosionProtection = value; }
        }

        public int RockSupportMaterialType
        {
            get { return this.m_RockSupportMaterialType; }
            set { this.m_RockSupportMaterialType = value; }
        }

        public int WireDiameter
        {
            // The cast truncates toward zero, so a stored 5.7 reads as 5. Setting the property
            // stores a whole number, so a fractional value read from a model is lost after a round
            // trip through the grid.
            get { return (int)this.m_WireDiameter; }
            set { this.m_WireDiameter = value; }
        }

        public int MeshWidth
        {
            // Follows the same truncation as WireDiameter: for example, 99.9 reads as 99.
            get { return (int)this.m_MeshWidth; }
            set { this.m_MeshWidth = value; }
        }
    }
}
