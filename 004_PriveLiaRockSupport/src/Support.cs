/*
 * Adapts a support record held in a structure.BaseSupportWrapper for editing in a property grid,
 * with validation on the way in. Each wrapper-backed property reads straight from the wrapper;
 * setters for chainage, process code, construction location and boundaries check the value first,
 * show a RockSupportMessageBox and return or roll back on failure. Range and reference-line checks
 * come from the shared GlobalData singleton. The ICustomTypeDescriptor members hand the grid a
 * filtered property set that depends on blast direction, fiber reinforcement and the concrete
 * type. Utils holds a text-position mirroring helper and a registry-based MIME lookup.
 */
using System;
using System.ComponentModel;
using System.Text;
using structure;
using System.Drawing.Design;
using System.IO;

namespace PriveLia.RockSupport
{
    //normal support
    [TypeConverter(typeof(PropertySorter))]
    public class Support : ICustomTypeDescriptor
    {
        /// <summary>
        /// Label that ToString puts first; both constructors set it to "Undefined" and only the
        /// SupportType setter changes it.
        /// </summary>
        string m_type;
        /// <summary>
        /// Version parts are protected so derived classes can change them; with these defaults
        /// Version reads "1.0".
        /// </summary>
        protected int m_iMinorVersion = 0;
        protected int m_iMajorVerson = 1;

        /// <summary>
        /// Hidden from the grid; every wrapper-backed property below dereferences this, so it must
        /// be set before any of them is read or written.
        /// </summary>
        [Browsable(false)]
        public virtual structure.BaseSupportWrapper BaseWrapper
        {
            get { return m_wrapper; }
            set
            {
                m_wrapper = value;
            }
        }
        /// <summary>
        /// Stays null after the parameterless constructor until BaseWrapper is assigned.
        /// </summary>
        protected structure.BaseSupportWrapper m_wrapper;

        /// <summary>
        /// Leaves the wrapper unset, so BaseWrapper must be assigned before use.
        /// </summary>
        public Support()
        {
            m_type = "Undefined";
            m_globalData = PriveLiaClassLibrary.Source.GlobalData.GetSingleton();
        }

        public Support(structure.BaseSupportWrapper src)
        {
            m_type = "Undefined";
            m_wrapper = src;
            m_globalData = PriveLiaClassLibrary.Source.GlobalData.GetSingleton();
        }

        /// <summary>
        /// Builds one tab-separated line; for type "Undefined", chainages 10 and 20, it reads
        /// "Undefined:\tFrom 10 To 20\tSurveyor: ..." followed by the process code.
        /// </summary>
        public override string ToString()
        {
            return m_type + ":\t" +
                "From " + FromChainage.ToString() +
                " To " + ToChainage.ToString() +
                "\tSurveyor: " + Surveyor +
                "\tProcesscode: " + ProcessCode;
        }
        #region Properties

        [Browsable(false),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric),
        PropertyDisplayName("strDisplayVersion")]
        public string Version
        {
            get
            {
                // Composes major and minor as "major.minor", so the defaults give "1.0".
                return String.Format("{0}.{1}", MajorVerson, MinorVersion);
            }
        }

        [Browsable(false),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        public int MajorVerson
        {
            get
            {
                return m_iMajorVerson;
            }
        }

        [Browsable(false),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        public int MinorVersion
        {
            get
            {
                return m_iMinorVersion;
            }
        }

        /// <summary>
        /// Hidden settable form of the type label, for code; the grid shows SupportTypeProperty
        /// instead.
        /// </summary>
        [Browsable(false)]
        public string SupportType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        [PropertyOrder(PropertySortOrder.eSupportType)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayType")]
        public string SupportTypeProperty
        {
            get { return SupportType; }
            // The setter discards the value, so editing the grid entry never changes m_type.
            set { }//Empty,readonly
        }

        [Browsable(false)]
        [PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric)]
        [PropertyDisplayName("strDisplayObjectId")]
        public virtual int ObjectId
        {
            // Casts the wrapper's identifier to int.
            get
            { return (int)BaseWrapper.GetObjectId(); }
        }
        /// <summary>
        /// In local system
        /// </summary>
        /// 
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eFromChainage)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayFromChainage")]
        public virtual double FromChainage
        {
            get { return BaseWrapper.GetFromChainage(); }
            set
            {
                // strMsg and i are filled by the interval validator; only i is read afterwards.
                StringBuilder strMsg = new StringBuilder();
                int i = 0;

                // Double.MaxValue is rejected with the "can not be empty" message, so it acts as
                // the empty marker here.
                if (value == Double.MaxValue)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeEmtpy);
                    return;
                }
                // Checks run in a fixed order and stop at the first failure: ordering against
                // ToChainage, the global minimum, the global maximum, then reference-line
                // coverage. For example, with a global range of 100 to 500 and ToChainage 300,
                // setting 350 fails here and setting 50 fails on the minimum check.
                if (value > ToChainage)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrFromChainageMoreThanTo);
                    return;
                }

                if (value < m_globalData.FromChainage)
                {
                    RockSupportMessageBox.Show(String.Format(Properties.Resource.strErrFromChainageLessThanMin, m_globalData.FromChainage));
                    return;
                }

                if (value > m_globalData.ToChainage)
                {
                    RockSupportMessageBox.Show(String.Format(Properties.Resource.strErrFromChainageMoreThanMax, m_globalData.ToChainage));
                    return;
                }

                // The validator gets the new start with the current end; an i of -2 selects the
                // DCM-specific coverage message, and any other failure gets the generic one.
                if (false == RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, value, ToChainage, strMsg, ref i))
                {
                    if (i == -2)
                        RockSupportMessageBox.Show(Properties.Resource.strErrIntervalDCMNotCovered);
                    else
                        RockSupportMessageBox.Show(Properties.Resource.strErrIntervalNotCovered);
                    return;
                }

                // Reached only when every check passes; on any failure the wrapper keeps its old
                // start.
                BaseWrapper.SetFromChainage(value);
            }
        }

        /// <summary>
        /// In local system
        /// </summary>
        /// 
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eToChainage)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayToChainage")]
        public virtual double ToChainage
        {
            get { return BaseWrapper.GetToChainage(); }

            set
            {
                // Mirrors the FromChainage setter with the roles swapped: the new end must not lie
                // below the current start.
                StringBuilder strMsg = new StringBuilder();
                int i = 0;

                if (value == Double.MaxValue)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeEmtpy);
                    return;
                }
                if (value < FromChainage)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrToChainageLessThanFrom);
                    return;
                }

                if (value < m_globalData.FromChainage)
                {
                    RockSupportMessageBox.Show(String.Format(Properties.Resource.strErrToChainageLessThanMin, m_globalData.FromChainage));
                    return;
                }

                if (value > m_globalData.ToChainage)
                {
                    RockSupportMessageBox.Show(String.Format(Properties.Resource.strErrToChainageMoreThanMax, m_globalData.ToChainage));
                    return;
                }

                // Validates the interval from the current FromChainage to the new end before
                // anything is written.
                if (false == RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, FromChainage, value, strMsg, ref i))
                {
                    if (i == -2)
                        RockSupportMessageBox.Show(Properties.Resource.strErrIntervalDCMNotCovered);
                    else
                        RockSupportMessageBox.Show(Properties.Resource.strErrIntervalNotCovered);
                    return;
                }


                // Only reached after all checks pass; otherwise the stored end is unchanged.
                BaseWrapper.SetToChainage(value);
            }
        }

        [PropertyOrder(PropertySortOrder.eSurveyor)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplaySurveyor")]
        public virtual string Surveyor
        {
            get { return BaseWrapper.GetSurveyor(); }
            set { BaseWrapper.SetSurveyor(value); }
        }

        [PropertyOrder(PropertySortOrder.eComment)]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayComment")]
        public virtual string Comment
        {
            get { return BaseWrapper.GetComment(); }
            set { BaseWrapper.SetComment(value); }
        }

        [PropertyOrder(PropertySortOrder.eConstructionPhase)]
        [TypeConverter(typeof(ConstructionLocationConverter))]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayConstructionPhase")]
        public virtual int ConstructionLocation
        {
            // The grid works with the int value; the wrapper stores
            // structure.ConstructionLocation.
            get { return (int)BaseWrapper.GetConstructionLocation(); }
            set
            {
                // The old value is saved because validation reads the wrapper itself, so the new
                // value has to be written before it can be checked.
                structure.ConstructionLocation oldCl = BaseWrapper.GetConstructionLocation();
                BaseWrapper.SetConstructionLocation((structure.ConstructionLocation)value);

                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, BaseWrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCodeparameter);
                    // Restores the saved location when the combined process-code state is invalid,
                    // leaving the wrapper as it was.
                    BaseWrapper.SetConstructionLocation(oldCl);
                }
            }
        }

        [TypeConverter(typeof(DefaultDateConverter))]
        [PropertyOrder(PropertySortOrder.eDateTime)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayDateTime")]
        public virtual DateTime DateTime
        {
            get { return BaseWrapper.GetDateTime(); }
            set { BaseWrapper.SetDateTime(value); }
        }

        /// <summary>
        /// Hidden from the grid; reports whether the wrapper holds a date.
        /// </summary>
        [Browsable(false)]
        public virtual bool HasDateTime
        {
            get { return BaseWrapper.HasDateTime(); }
        }

        /// <summary>
        /// Delegates to the wrapper, which then decides what HasDateTime reports.
        /// </summary>
        public void ClearDateTime()
        {
            BaseWrapper.ClearDateTime();
        }

        [PropertyOrder(PropertySortOrder.eProcessCode)]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayProcessCode")]
        public virtual string ProcessCode
        {
            get
            { return BaseWrapper.GetProcessCode(); }
            set
            {
                // Only the exact empty string is rejected here; any other value goes on to
                // validation.
                if (value == "")
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                // Kept so an invalid code can be rolled back, since the validator checks the
                // wrapper after the new code is written.
                string oldValue = BaseWrapper.GetProcessCode();


                BaseWrapper.SetProcessCode(value);

                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, BaseWrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCode);
                    // Rollback to the previous code after the error message.
                    BaseWrapper.SetProcessCode(oldValue);
                }
            }
        }

        /// <summary>
        /// Right boundary is left boundary if blast direction is the inverse
        /// </summary>
        /// 
        [PropertyOrder(PropertySortOrder.eLeftBoundary)]
        [TypeConverter(typeof(ProfileBoundaryConverter))]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayLeftSectorBoundary")]
        public virtual int LeftSectorBoundary
        {
            // Shares the stored left boundary with InverseLeftSectorBoundary; GetProperties shows
            // only one of the two, depending on blast direction.
            get { return BaseWrapper.GetLeftSectorBoundary(); }
            set
            {
                // Zero is refused with an invalid-value message and nothing is written; other
                // values, negative ones included, go straight to the wrapper.
                if (value == 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidValue);
                    return;
                }
                BaseWrapper.SetLeftSectorBoundary(value);
            }
        }

        /// <summary>
        /// Right boundary is left boundary if blast direction is the inverse
        /// </summary>
        /// 
        [PropertyOrder(PropertySortOrder.eRightBoundary)]
        [TypeConverter(typeof(InverseProfileBoundaryConverter))]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayRightSectorBoundary")]
        public virtual int InverseLeftSectorBoundary
        {
            // Reads and writes the same left boundary as LeftSectorBoundary, but is labelled and
            // ordered as the right boundary and uses the inverse converter, so in inverted mode
            // the stored left value appears on the right.
            get { return BaseWrapper.GetLeftSectorBoundary(); }
            set
            {
                if (value == 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidValue);
                    return;
                }
                BaseWrapper.SetLeftSectorBoundary(value);
            }
        }

        /// <summary>
        /// Left boundary is right boundary if blast direction is the inverse
        /// </summary>
        /// 
        [PropertyOrder(PropertySortOrder.eRightBoundary)]
        [TypeConverter(typeof(ProfileBoundaryConverter))]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayRightSectorBoundary")]
        public virtual int RightSectorBoundary
        {
            // Shares the stored right boundary with InverseRightSectorBoundary; which one is
            // listed depends on blast direction.
            get { return BaseWrapper.GetRightSectorBoundary(); }
            set
            {
                if (value == 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidValue);
                    return;
                }
                BaseWrapper.SetRightSectorBoundary(value);
            }
        }

        /// <summary>
        /// Left boundary is right boundary if blast direction is the inverse
        /// </summary>
        /// 
        [PropertyOrder(PropertySortOrder.eLeftBoundary)]
        [TypeConverter(typeof(InverseProfileBoundaryConverter))]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayLeftSectorBoundary")]
        public virtual int InverseRightSectorBoundary
        {
            // Stores into the right boundary while being shown under the left label and order, the
            // counterpart of InverseLeftSectorBoundary.
            get { return BaseWrapper.GetRightSectorBoundary(); }
            set
            {
                if (value == 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidValue);
                    return;
                }
                BaseWrapper.SetRightSectorBoundary(value);
            }
        }

        /// <summary>
        /// Edited through the AligmenentPicker editor; the stored position is always in the
        /// non-inverted frame.
        /// </summary>
        [Editor(typeof(AligmenentPicker), typeof(UITypeEditor))]
        [PropertyOrder(PropertySortOrder.eTextPosition)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayTextPosition")]
        public virtual TextPosition TextAlignement
        {
            get
            {
                structure.TextPosition pos = BaseWrapper.GetTextPosition();

                // When the current reference line's blast direction is inverted, the stored
                // position is mirrored for display and mirrored again on write; mirroring twice
                // gives back the original, so the two round-trip.
                if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
                {

                    pos = Utils.MirrorTextPosition(pos);

                }
                // Wraps the possibly mirrored position in a new TextPosition each time it is read.
                return new TextPosition(pos);
            }
            set
            {
                structure.TextPosition newPos = value.Position;

                if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
                {
                    newPos = Utils.MirrorTextPosition(newPos);
                }
                BaseWrapper.SetTextPosition(newPos);
            }
        }
       
         /// <summary>
         /// Hidden from the grid; passes the timestamp straight to and from the wrapper.
         /// </summary>
         [Browsable(false)]
        public virtual DateTime TimeStamp
        {
            get { return BaseWrapper.GetTimestamp(); }
            set { BaseWrapper.SetTimestamp(value); }
        }
        #endregion
        /// <summary>
        /// GlobalData singleton taken in both constructors; supplies chainage limits, the current
        /// reference line and the blast-direction flag.
        /// </summary>
        protected PriveLiaClassLibrary.Source.GlobalData m_globalData;

        #region ICustomTypeDescriptor

        /// <summary>
        /// Each of these members asks TypeDescriptor with noCustomTypeDesc true, which returns the
        /// reflected description of this type without calling back into these ICustomTypeDescriptor
        /// members.
        /// </summary>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Builds the grid's property list from the full set, dropping or adjusting entries; the
        /// names are compared as literal strings, so renaming a property also means editing these
        /// tests.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection result = null;
            try
            {
                PropertyDescriptorCollection allProperties = TypeDescriptor.GetProperties(this);
                // Starts empty and collects the kept descriptors; if an exception occurs, it is
                // swallowed and whatever was collected so far is returned, or null if the failure
                // comes before this line.
                result = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

                foreach (PropertyDescriptor property in allProperties)
                {
                    // Exactly one boundary pair is listed, chosen by the global
                    // IsBlastDirectionInverted flag.
                    if (property.Name == "LeftSectorBoundary" || property.Name == "RightSectorBoundary")
                    {
                        if (!m_globalData.IsBlastDirectionInverted)
                            result.Add(property);
                    }
                    else if (property.Name == "InverseLeftSectorBoundary" || property.Name == "InverseRightSectorBoundary")
                    {
                        if (m_globalData.IsBlastDirectionInverted)
                            result.Add(property);
                    }
                    else if (property.Name == "FiberQuantity" || property.Name == "FiberType")
                    {
                        // The instance is treated as ShotCrete for the two fiber properties.
                        ShotCrete shotCrete = (ShotCrete)this;
                        if (shotCrete != null)
                        {
                            MyPropertyDescriptor descriptor = null;
                            descriptor = new MyPropertyDescriptor(property);
                            // The descriptor is wrapped so the fiber fields are read-only unless
                            // the wrapper reports fiber reinforcement.
                            descriptor.ReadOnly = !shotCrete.Wrapper.HasFiberReinforcement();
                            result.Add(descriptor);
                        }
                        else
                        {
                            result.Add(property);
                        }
                    }
                    else if (property.Name == "TextAlignement")
                    {
                        // Hidden only when the exact runtime type is SteelStrap or WireMesh;
                        // Equals compares exact types, so types derived from them still show it.
                        if (!GetType().Equals(typeof(SteelStrap)) && !GetType().Equals(typeof(WireMesh)))
                            result.Add(property);
                    }
                    else
                    {
                        result.Add(property);
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Returns the unfiltered reflected set; only the attribute overload applies the filtering
        /// above.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The grid reads and writes every property on this object itself.
            return this;
        }

        #endregion
    }
    /// <summary>
    /// Static helpers: a text-position mirror used by TextAlignement and a file-extension MIME
    /// lookup.
    /// </summary>
    internal class Utils
    {
        #region Properties

        /// <summary>
        /// Treats the high nibble as the horizontal part and the low nibble as the vertical part,
        /// mapping horizontal h to 32 − h and vertical v to 2 − v. For example, 0x00 becomes 0x22,
        /// 0x21 becomes 0x01 and 0x11 stays 0x11; applying it twice returns the input when the
        /// parts are 0x00, 0x10 or 0x20 and 0, 1 or 2.
        /// </summary>
        public static structure.TextPosition MirrorTextPosition(structure.TextPosition pos)
        {
            int hor = ((int)pos) & 0xF0;
            int ver = ((int)pos) & 0x0F;

            ver = 2 - ver;
            hor = 32 - hor;
            return (structure.TextPosition)(hor + ver);
        }

        /// <summary>
        /// Looks up the lower-cased extension as a key under HKEY_CLASSES_ROOT and returns its
        /// "Content Type" value, or "*" when the key or the value is missing.
        /// </summary>
        public static string GetMimeType(string sFileName)
        {
            string ret = "*";
            string ext = Path.GetExtension(sFileName).ToLower();
            Microsoft.Win32.RegistryKey ks = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ext);

            if (ks != null && ks.GetValue("Content Type") != null)
            {
                ret = ks.GetValue("Content Type").ToString();
            }
            return ret;
        }
        #endregion
    }
}
