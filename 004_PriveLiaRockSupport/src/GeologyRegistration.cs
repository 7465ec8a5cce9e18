/*
 * Presents one geology registration to a property grid by forwarding most properties to a wrapped
 * structure.GeologyRegistration and checking edits before they are stored. A rejected edit shows a
 * RockSupportMessageBox and returns without writing, so the wrapped object keeps its previous
 * value. Chainage checks, strike angles and text position read the current reference line and
 * blast-direction state from the GlobalData singleton, so the same stored data can display
 * differently as that state changes. GetProperties(Attribute[]) filters the reflected property
 * list by entity type, location type and which sub-records (material, Q parameter, strike/dip,
 * rock burst) the wrapped object reports, so the grid offers only fields that apply to this
 * registration.
 */
using structure;
using PriveLiaClassLibrary.Source;
using NovaPoint;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.ComponentModel;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// PropertySorter is registered as this type's converter and each property carries
    /// PropertyOrder and PropertyCategory keys; ICustomTypeDescriptor is implemented so
    /// GetProperties(Attribute[]) can drop properties that do not fit the current registration.
    /// </summary>
    [TypeConverter( typeof(PropertySorter) )]
    public class GeologyRegistration : ICustomTypeDescriptor
    {
        /// <summary>
        /// Version reports these two numbers as "major.minor", so a plain instance reports "1.0";
        /// they are protected so a derived class can set its own.
        /// </summary>
        protected int m_iMajorVerson = 1;
        protected int m_iMinorVersion = 0;
        /// <summary>
        /// Starts with eGeoEntityUndef, which has no case in GeologyType's switch, so the label
        /// falls back to "Geology Registration" until Type is set.
        /// </summary>
        public GeologyRegistration( )
        {
            m_wrapper = new structure.GeologyRegistration( GeologyEntity.eGeoEntityUndef );
            m_globalData = GlobalData.GetSingleton( );
        }
        /// <summary>
        /// Creates a new wrapped registration of the given entity type; the type decides which
        /// properties GetProperties later exposes.
        /// </summary>
        public GeologyRegistration( GeologyEntity type )
        {
            m_wrapper = new structure.GeologyRegistration( type );
            m_globalData = GlobalData.GetSingleton( );
        }
        /// <summary>
        /// Uses src itself as the wrapped registration instead of creating one, so the property
        /// calls below read and write through src.
        /// </summary>
        public GeologyRegistration( structure.GeologyRegistration src )
        {
            m_wrapper = src;
            m_globalData = GlobalData.GetSingleton( );
        }

        /// <summary>
        /// Builds a one-line summary "&lt;GeologyType&gt;: Name=value, Name=value, " from the
        /// properties the type descriptor returns, for logging or display.
        /// </summary>
        public override string ToString( )
        {
            StringBuilder sb = new StringBuilder( );
            sb.Append( GeologyType );
            sb.Append( ": " );
            // The descriptor list comes from TypeDescriptor, so the attributes and the filtering
            // in this class decide which properties take part.
            foreach( PropertyDescriptor descriptor in TypeDescriptor.GetProperties( this ) )
            {
                // A getter that throws, for example one reaching a missing sub-record, only loses
                // its own entry; the loop goes on with the next property.
                try
                {
                    // Properties marked Browsable(false) and properties whose value is null are
                    // left out of the summary.
                    if( descriptor.IsBrowsable && descriptor.GetValue( this ) != null )
                    {
                        // GetValue is called a second time here, so the getter runs twice for each
                        // property that is written out.
                        sb.AppendFormat( "{0}={1}, ", descriptor.Name, descriptor.GetValue( this ).ToString( ) );
                    }
                }
                catch
                {
                }
            }
            // The last entry keeps its ", " separator; callers get the string exactly as built.
            return sb.ToString( );
        }

        /// <summary>
        /// Holds all registration data; apart from the version numbers, this class stores nothing
        /// of its own and reads every value from here.
        /// </summary>
        protected structure.GeologyRegistration m_wrapper;
        /// <summary>
        /// Taken from the singleton at construction; CurrRefLine and IsBlastDirectionInverted are
        /// read from it at the time of each call, so they reflect the state current then.
        /// </summary>
        private GlobalData m_globalData;
        /// <summary>
        /// Static, so one persistence object is shared by every instance; it stays null until
        /// ProjectPersistence is assigned, and RelativeTo checks for null before using it.
        /// </summary>
        private static UserProjectPersistence C_UPP;
        public static UserProjectPersistence ProjectPersistence
        {
            get
            {
                return C_UPP;
            }
            set
            {
                C_UPP = value;
            }
        }
        #region Wrapped PROPERTIES
        /// <summary>
        /// Hidden from the grid; assigning it redirects every forwarded property to another native
        /// registration without any validation.
        /// </summary>
        [Browsable( false )]
        public structure.GeologyRegistration BaseWrapper
        {
            get
            {
                return m_wrapper;
            }
            set
            {
                m_wrapper = value;
            }
        }

        /// <summary>
        /// Formatted from MajorVerson and MinorVersion, for example 1 and 0 give "1.0".
        /// </summary>
        [Browsable( false )]
        [PropertyCategory( "", CategoryManager.strCategoryGeneric, CategorySortOrder.eGeneric)]
        [PropertyDisplayName( CategoryManager.strDisplayVersion )]
        public String Version
        {
            get
            {
                return String.Format( "{0}.{1}", MajorVerson, MinorVersion );
            }
        }
        [Browsable( false )]
        [PropertyCategory( "", CategoryManager.strCategoryGeneric, CategorySortOrder.eGeneric )]
        public int MajorVerson
        {
            get
            {
                return m_iMajorVerson;
            }
        }
        [Browsable( false )]
        [PropertyCategory( "", CategoryManager.strCategoryGeneric, CategorySortOrder.eGeneric )]
        public int MinorVersion
        {
            get
            {
                return m_iMinorVersion;
            }
        }
        /// <summary>
        /// Returns a localized label for the wrapped entity type; the setter is empty, so assigning
        /// this property changes nothing.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eSupportType )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayGeologyType ) ]
        public string GeologyType 
        { 
            get
            {
                string result = "Geology Registration";
                // Any entity type without a case here, such as eGeoEntityUndef, keeps the "Geology
                // Registration" default.
                switch( BaseWrapper.GetType() )
                {
                    case GeologyEntity.eGeoEntityText:
                        result = Properties.Resource.strGeologyEntityText;
                        break;
                    case GeologyEntity.eGeoEntityFoliation:
                        result = Properties.Resource.strGeologyEntityFoliation;
                        break;
                    case GeologyEntity.eGeoEntityQValue:
                        result = Properties.Resource.strGeologyEntityQValue;
                        break;
                    case GeologyEntity.eGeoEntityCrackSet:
                        result = Properties.Resource.strGeologyEntityCrackSet;
                        break;
                    case GeologyEntity.eGeoEntityCrack:
                        result = Properties.Resource.strGeologyEntityCrack;
                        break;
                    case GeologyEntity.eGeoEntityGougeFault:
                        result = Properties.Resource.strGeologyEntityGougeFault;
                        break;
                    case GeologyEntity.eGeoEntityWeaknessZoneLT1:
                        result = Properties.Resource.strGeologyEntityWeaknessZoneLT1;
                        break;
                    case GeologyEntity.eGeoEntityWeaknessZoneGT1:
                        result = Properties.Resource.strGeologyEntityWeaknessZoneGT1;
                        break;
                    case GeologyEntity.eGeoEntityRockBoundary:
                        result = Properties.Resource.strGeologyEntityRockBoundary;
                        break;
                    case GeologyEntity.eGeoEntityRockTypeArea:
                        result = Properties.Resource.strGeologyEntityRockTypeArea;
                        break;
                    case GeologyEntity.eGeoEntityRockTypeInterval:
                        result = Properties.Resource.strGeologyEntityRockTypeInterval;
                        break;
                    case GeologyEntity.eGeoEntityRockBurstInterval:
                        result = Properties.Resource.strGeologyEntityRockBurstInterval;
                        break;
                }
                return result;
            }
            set
            {
            }
        }
        /// <summary>
        /// Start chainage of a segment registration; GetProperties shows it only when
        /// GeoLocationType is eGeoLocationTypeSegment.
        /// </summary>
        [TypeConverterAttribute( typeof(DefaultDoubleConverter) )]
        [PropertyOrder( PropertySortOrder.eFromChainage )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayFromChainage )]
        public virtual double FromChainage 
        { 
            get
            {
                return BaseWrapper.GetFromChainage();
            }
            set
            {
                // strReport is filled by IsValidChainageInterval but its text is not used here;
                // only iRetVal picks the message.
                StringBuilder strReport = new StringBuilder( );

                int iRetVal = 0;
                // double.MaxValue is treated as no value entered: the cannot-be-empty message is
                // shown and the stored chainage is left as it was.
                if (value == double.MaxValue)
                {
                    RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
                    return;
                }
                // The checks run in order and the first failure stops the setter, so a chainage
                // outside the valid range never reaches the overlap or coverage checks.
                if (!m_globalData.IsValidChainage(value))
                {
                    RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrorChainageNotValid);
                    return;
                }
                else if (m_globalData.CurrRefLine.IsOverlapWithSibling(m_wrapper.GetId(), value, BaseWrapper.GetToChainage()) > 1)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrorIntervalOverlap);
                    return;
                }
                else if (!RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, value, BaseWrapper.GetToChainage(), strReport, ref iRetVal))
                {
                    RockSupportMessageBox.Show(iRetVal == -2 ?
                                               PriveLia.RockSupport.Properties.Resource.strErrIntervalDCMNotCovered :
                                               PriveLia.RockSupport.Properties.Resource.strErrIntervalNotCovered);
                    return;
                }
                else
                {
                    // Only reached after all four checks pass, so the stored start chainage is
                    // never partly updated.
                    BaseWrapper.SetFromChainage(value);
                }
            }
        }
        /// <summary>
        /// End chainage of a segment registration, validated by the same four checks as
        /// FromChainage with the roles of start and end swapped.
        /// </summary>
        [TypeConverterAttribute( typeof(DefaultDoubleConverter) )]
        [PropertyOrder( PropertySortOrder.eToChainage )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayToChainage )]
        public virtual double ToChainage 
        { 
            get
            {
                return BaseWrapper.GetToChainage();
            }
            set
            {
                StringBuilder strReport = new StringBuilder( );

                int iRetVal = 0;
                if (value == double.MaxValue)
                {
                    RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
                    return;
                }
                if (!m_globalData.IsValidChainage(value))
                {
                    RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrorChainageNotValid);
                    return;
                }
                else if (m_globalData.CurrRefLine.IsOverlapWithSibling(m_wrapper.GetId(), value, BaseWrapper.GetFromChainage()) > 1)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrorIntervalOverlap);
                    return;
                }
                else if (!RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, BaseWrapper.GetFromChainage(), value, strReport, ref iRetVal))
                {
                    RockSupportMessageBox.Show(iRetVal == -2 ?
                                               PriveLia.RockSupport.Properties.Resource.strErrIntervalDCMNotCovered :
                                               PriveLia.RockSupport.Properties.Resource.strErrIntervalNotCovered);
                    return;
                }
                else
                {
                    BaseWrapper.SetToChainage(value);
                }
            }
        }
        /// <summary>
        /// Shown only for segment registrations when the blast direction is not inverted; zero is
        /// rejected with the invalid-value message, while any other value, negative included, is
        /// stored.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eLeftBoundary )]
        [TypeConverterAttribute( typeof(ProfileBoundaryConverter ) )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayLeftSectorBoundary )]
        public virtual int LeftSectorBoundary 
        { 
            get
            {
                return BaseWrapper.GetLeftSectorBoundary();
            }
            set
            {
                if( value == 0 )
                {
                    RockSupportMessageBox.Show( PriveLia.RockSupport.Properties.Resource.strErrInvalidValue );
                    return;
                }
                BaseWrapper.SetLeftSectorBoundary(value);
            }
        }
        /// <summary>
        /// Used in place of RightSectorBoundary when the blast direction is inverted: it reads and
        /// writes the stored left boundary through InverseProfileBoundaryConverter, under the
        /// right-boundary display name and sort slot.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eRightBoundary )]
        [TypeConverterAttribute( typeof(InverseProfileBoundaryConverter ) )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayRightSectorBoundary )]
        public virtual int InverseLeftSectorBoundary 
        { 
            get
            {
                return BaseWrapper.GetLeftSectorBoundary();
            }
            set
            {
                // Same zero check as the other three boundary properties.
                if( value == 0 )
                {
                    RockSupportMessageBox.Show( PriveLia.RockSupport.Properties.Resource.strErrInvalidValue );
                    return;
                }
                BaseWrapper.SetLeftSectorBoundary(value);
            }
        }
        /// <summary>
        /// Shown in the same case as LeftSectorBoundary; zero is rejected and any other value is
        /// stored.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eRightBoundary )]
        [TypeConverterAttribute( typeof(ProfileBoundaryConverter ) )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayRightSectorBoundary )]
        public virtual int RightSectorBoundary 
        { 
            get
            {
                return BaseWrapper.GetRightSectorBoundary();
            }
            set
            {
                if( value == 0 )
                {
                    RockSupportMessageBox.Show( PriveLia.RockSupport.Properties.Resource.strErrInvalidValue );
                    return;
                }
                BaseWrapper.SetRightSectorBoundary(value);
            }
        }
        /// <summary>
        /// Counterpart of InverseLeftSectorBoundary: under inverted blast direction it fills the
        /// left-boundary slot of the grid with the stored right boundary.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eLeftBoundary )]
        [TypeConverterAttribute( typeof(InverseProfileBoundaryConverter ) )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayLeftSectorBoundary )]
        public virtual int InverseRightSectorBoundary 
        { 
            get
            {
                return BaseWrapper.GetRightSectorBoundary();
            }
            set
            {
                if( value == 0 )
                {
                    RockSupportMessageBox.Show( PriveLia.RockSupport.Properties.Resource.strErrInvalidValue );
                    return;
                }
                BaseWrapper.SetRightSectorBoundary(value);
            }
        }
        [PropertyOrder( PropertySortOrder.eSurveyor )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplaySurveyor )]
        public virtual string Surveyor 
        { 
            get
            {
                return BaseWrapper.GetSurveyor();
            }
            set
            {
                BaseWrapper.SetSurveyor(value);
            }
        }
        /// <summary>
        /// Shown for every entity type except eGeoEntityText, which edits the same stored comment
        /// through Text instead.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eComment )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayComment )]
        public virtual string Comment 
        { 
            get
            {
                return BaseWrapper.GetComment();
            }
            set
            {
                // An empty comment is refused only for text entities, whose comment is their
                // displayed text; other types may store "".
                if( Type == GeologyEntity.eGeoEntityText && value == "" )
                {
                    RockSupportMessageBox.Show( PriveLia.RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy );
                    return;
                }
                BaseWrapper.SetComment(value);
            }
        }
        /// <summary>
        /// Date and time of the registration, shown through DefaultDateConverter.
        /// </summary>
        [TypeConverterAttribute( typeof(DefaultDateConverter ) )]
        [PropertyOrder( PropertySortOrder.eDateTime )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayDateTime )]
        public virtual DateTime DateTime 
        { 
            get
            {
                return BaseWrapper.GetDateTime();
            }
            set
            {
                BaseWrapper.SetDateTime( value );
            }
        }
        /// <summary>
        /// Hidden flag read from the wrapper; it is not consulted by DateTime itself.
        /// </summary>
        [Browsable( false )]
        public virtual bool HasDateTime
        {
            get
            {
                return BaseWrapper.HasDateTime();
            }
        }

        /// <summary>
        /// Returns a new list on every read, wrapping each native point in a GeoPoint, so adding to
        /// or removing from the returned list does not change the registration.
        /// </summary>
        [Browsable( false )]
        public virtual List<GeoPoint> GeoPoints
        {
            get
            {
                List<GeoPoint> geoPoints = new List<GeoPoint>();
                // The wrapper fills an untyped ArrayList supplied by the caller.
                ArrayList myGeoPoints = new ArrayList();

                BaseWrapper.GetGeoPoints(myGeoPoints);

                // The typed foreach casts each element to structure.GeoPoint; an element of any
                // other type throws InvalidCastException.
                foreach( structure.GeoPoint gp in myGeoPoints )
                {
                    geoPoints.Add( new GeoPoint( gp ) );
                }

                return geoPoints;
            }
            // Replaces the whole point set: existing points are removed first, then each given
            // point is added in list order; a null list throws after the removal has already
            // happened.
            set
            {
                RemoveAllGeoPoints( );
                foreach( GeoPoint gp in value )
                {
                    AddGeoPoint( gp );
                }
            }
        }
        /// <summary>
        /// The wrapper stores the location type as a short, so both directions cast between it and
        /// the enum.
        /// </summary>
        [Browsable( false )]
        public virtual structure.GeologyRegistration.eGeoLocationType GeoLocationType
        {
            get
            {
                // GetProperties compares this against eGeoLocationTypeSegment to decide whether
                // chainages, sector boundaries and text alignment are shown.
                return (structure.GeologyRegistration.eGeoLocationType)BaseWrapper.GetGeoLocationType(); 
            }
            set
            {
                BaseWrapper.SetGeoLocationType((short)value);
            }
        }
        [Browsable( false )]
        public virtual bool IsValidGeoLocation 
        { 
            get
            {
                return BaseWrapper.IsValidGeoLocation();
            }
        }
        /// <summary>
        /// GetProperties uses this to show or hide the material fields; the material getters
        /// themselves call GetGeologyMaterial without checking it.
        /// </summary>
        [Browsable( false )]
        public virtual bool HasGeologyMaterial 
        { 
            get
            {
                return BaseWrapper.HasGeologyMaterial(); 
            }
        }
        /// <summary>
        /// Gates the seven Q-parameter properties in GetProperties; those getters do not check it
        /// themselves.
        /// </summary>
        [Browsable( false )]
        public virtual bool HasQParameter 
        { 
            get
            {
                return BaseWrapper.HasQParameter(); 
            }
        }
        /// <summary>
        /// 1 means the strike is measured relative to north and 0 relative to the reference line; a
        /// registration without strike/dip reports 0.
        /// </summary>
        [TypeConverterAttribute( typeof(RelativeToTypeConverter ) )]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyOrder( PropertySortOrder.eRelativeTo )]
        [PropertyCategory( "Survey", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayRelativeTo ) ]
        public int RelativeTo 
        { 
            get
            {
                // Without a strike/dip record the getter returns 0 and the setter does nothing, so
                // the value is never forwarded to a missing record.
                if (HasStrikeDip)
                {
                    if (BaseWrapper.GetStrikeDip().GetRelativeToNorth())
                        return 1;
                    else
                        return 0;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (HasStrikeDip)
                {
                    // Only exactly 1 selects north; any other value, not just 0, selects the
                    // reference-line frame.
                    BaseWrapper.GetStrikeDip().SetRelativeToNorth((value == 1 ? true : false));

                    // Besides this registration, the choice becomes the static default on
                    // StrikeDip and, when a persistence object is set, is saved under
                    // "DefaultRelativeToNorth" as "TRUE" or "FALSE".
                    StrikeDip.SetDefaultRelativeToNorth((value == 1 ? true : false));
                    if (C_UPP != null)
                        C_UPP.Set("DefaultRelativeToNorth", (value == 1 ? "TRUE" : "FALSE"));
                }
            }

        }
        /// <summary>
        /// Strike angle in whole degrees, 0 to 359; RefreshProperties.All makes the grid re-read
        /// all properties after an edit.
        /// </summary>
        [TypeConverterAttribute( typeof(DefaultIntConverter) )]
        [RefreshProperties( RefreshProperties.All )]
        [PropertyOrder( PropertySortOrder.eStrike )]
        [PropertyCategory( "Survey", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayStrike ) ]
        public int Strike 
        { 
            get
            {
                if (HasStrikeDip)
                {
                    // The stored strike is north-based; it is converted to the reference-line
                    // frame below only when RelativeTo is 0.
                    int ang = BaseWrapper.GetStrikeDip().GetStrike();

                    // Int32.MaxValue marks a strike that was never entered and is returned
                    // unchanged, without conversion or normalization.
                    if (ang == Int32.MaxValue)
                        return ang;

                    // In the reference-line frame the stored angle is rotated by the axis
                    // direction at the strike/dip chainage.
                    if (!BaseWrapper.GetStrikeDip().GetRelativeToNorth())
                    {
                        double chainage = BaseWrapper.GetStrikeDip().GetChainage();
                        GlobalData gd = GlobalData.GetSingleton();
                        // The axis direction comes in radians and is converted to degrees, then
                        // truncated to an int when subtracted.
                        double refLineDirection = gd.CurrRefLine.GetAxisDirectionAtChainage(chainage);
                        refLineDirection *= (180.0 / Math.PI);
                        // Subtracts the axis direction plus 180 when the blast direction is
                        // inverted; for example stored 100 with an axis of 0.5236 rad (30 degrees)
                        // and no inversion gives 70.
                        ang -= (int)(refLineDirection) + (gd.IsBlastDirectionInverted ? 180 : 0);
                    }
                    // Wraps the result back into 0..359, so stored 10 with a 30-degree axis gives
                    // -20 and then 340.
                    return GetValidStrike(ang);
                }
                else
                    return 0;
            }
            // Reverses the getter: the entered angle is normalized, shifted back to north when
            // RelativeTo is 0, and normalized again before storing.
            set
            {
                if (HasStrikeDip)
                {
                    // The not-entered marker is stored as it is, so normalizing cannot turn it
                    // into an ordinary angle.
                    if (value == Int32.MaxValue)
                    {
                        BaseWrapper.GetStrikeDip().SetStrike(value);
                        return;
                    }

                    int ang = GetValidStrike(value);
                    if (!BaseWrapper.GetStrikeDip().GetRelativeToNorth())
                    {
                        double chainage = BaseWrapper.GetStrikeDip().GetChainage();
                        GlobalData gd = GlobalData.GetSingleton();
                        double refLineDirection = gd.CurrRefLine.GetAxisDirectionAtChainage(chainage);
                        refLineDirection *= (180.0 / Math.PI);
                        // Adds the same offset the getter subtracts; with a 30-degree axis and
                        // inversion, entering 340 gives 340+30+180 = 550, which is stored as 190.
                        ang += (int)(refLineDirection) + (gd.IsBlastDirectionInverted ? 180 : 0);
                    }

                    BaseWrapper.GetStrikeDip().SetStrike(GetValidStrike(ang));
                }
            }

        }

        /// <summary>
        /// Normalizes an angle in degrees into the 0..359 range by adding or subtracting whole
        /// turns of 360.
        /// </summary>
        private int GetValidStrike(int ang)
        {
            int validAngle = ang;
            if (ang >= 360)
            {
                // For 725 the floor of 725/360 is 2, so 720 is subtracted and 5 is returned.
                int times = (int)(Math.Floor(ang / 360.0));
                validAngle -= (times * 360);
            }
            else if (ang < 0)
            {
                // For -30 the truncated quotient is 0, plus one gives 1 turn, so 360 is added and
                // 330 is returned; -400 takes 2 turns and gives 320.
                int times = (int)(Math.Abs(ang / 360.0)) + 1;
                validAngle += (times * 360);
            }

            return validAngle;
        }

        /// <summary>
        /// Dip read and written directly on the strike/dip record with no frame conversion or range
        /// check; it reads 0 and ignores writes when that record is missing.
        /// </summary>
        [TypeConverterAttribute( typeof(DefaultIntConverter) )]
        [RefreshProperties( RefreshProperties.All )]
        [PropertyOrder( PropertySortOrder.eDip )]
        [PropertyCategory( "Survey", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayDip ) ]
        public int Dip 
        { 
            get
            {
                if (HasStrikeDip)
                    return BaseWrapper.GetStrikeDip().GetDip();
                else
                    return 0;
            }
            set
            {
                if (HasStrikeDip)
                    BaseWrapper.GetStrikeDip().SetDip(value);
            }
        }
        /// <summary>
        /// Gates RelativeTo, Strike and Dip both in GetProperties and inside their own accessors.
        /// </summary>
        [Browsable( false )]
        public virtual bool HasStrikeDip 
        { 
            get
            {
                return BaseWrapper.HasStrikeDip();
            }
        }
        /// <summary>
        /// Rock-burst type as an int code shown through RockBurstTypeConverter; without a
        /// rock-burst record it reads 0 and writes are ignored.
        /// </summary>
        [TypeConverterAttribute( typeof(RockBurstTypeConverter ) )]
        [PropertyOrder( PropertySortOrder.eRockBurstType )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayRockBurstType ) ]
        public int RockBurstType
        { 
            get
            {
                if( !HasRockBurst )
                    return 0;
                return BaseWrapper.GetRockBurst().GetType();
            }
            set
            {
                if( HasRockBurst )
                    BaseWrapper.GetRockBurst().SetType(value);
            }
        }
        [Browsable( false )]
        public virtual bool HasRockBurst
        {
            get
            {
                return BaseWrapper.HasRockBurst();
            }
        }

        /// <summary>
        /// Changing the entity type changes the GeologyType label, which properties GetProperties
        /// returns, and whether an empty Comment or Text is allowed.
        /// </summary>
        [Browsable( false )]
        public GeologyEntity Type 
        { 
            get
            {
                return BaseWrapper.GetType();
            }
            set
            {
                BaseWrapper.SetType( value );
            }
        }


 

        /// <summary>
        /// Shown only for text entities; the value is forwarded without any range check.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eTextRotation )]
        [TypeConverterAttribute( typeof(DefaultDoubleConverter) )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayTextRotation )]
        public double TextRotation 
        { 
            get
            {
                return BaseWrapper.GetTextRotation();
            }
            set
            {
                BaseWrapper.SetTextRotation(value);
            }
        }
        /// <summary>
        /// Text anchor position picked through AligmenentPicker; GetProperties shows it for segment
        /// registrations other than rock-burst intervals, and always for rock-type intervals.
        /// </summary>
        [Editor( typeof(AligmenentPicker ), typeof(UITypeEditor ) )]
        [PropertyOrder( PropertySortOrder.eTextPosition )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayTextPosition )]
        public virtual TextPosition TextAlignement 
        { 
            get
            {
                structure.TextPosition pos = BaseWrapper.GetTextPosition();
                // When the current reference line has its blast direction inverted, the stored
                // position is mirrored before display, so the grid shows it in the inverted view.
                if( m_globalData.CurrRefLine.IsBlastDirectionInverted() )
                    pos = PriveLia.RockSupport.Utils.MirrorTextPosition( pos );
                return new TextPosition( pos );    
            }
            set
            {
                structure.TextPosition pos = value.Position;
                // The write path mirrors under the same condition before storing, matching the
                // conversion done on read.
                if( m_globalData.CurrRefLine.IsBlastDirectionInverted() )
                    pos = PriveLia.RockSupport.Utils.MirrorTextPosition( pos );
                BaseWrapper.SetTextPosition( pos );                
            }
        }
        /// <summary>
        /// Shown only for text entities and backed by the same stored comment as Comment, so it
        /// applies the same non-empty rule for text entities.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eComment )]
        [PropertyCategory( "", CategoryManager.strCategorySurvey, CategorySortOrder.eSurvey )]
        [PropertyDisplayName( CategoryManager.strDisplayText )]
        public string Text 
        { 
            get
            {
                return BaseWrapper.GetComment();
            }
            set
            {
                if( Type == GeologyEntity.eGeoEntityText && value == "" )
                {
                    RockSupportMessageBox.Show( PriveLia.RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy );
                    return;
                }
                BaseWrapper.SetComment(value);
            }
        }


  
        /// <summary>
        /// Hidden; reads the Q-parameter record directly, so it relies on that record being
        /// present.
        /// </summary>
        [Browsable( false )] 
        public bool QIsTyped
        {
            get
            {
                return BaseWrapper.GetQParameter().QIsTyped();
            }
        }
  
        /// <summary>
        /// Q value, where 0 means not set and any other value must lie between MIN_Q and MAX_Q.
        /// </summary>
        [TypeConverterAttribute( typeof(DefaultDoubleConverter) )]
        [RefreshProperties( RefreshProperties.All )]
        [PropertyOrder( PropertySortOrder.eQValue )]
        [PropertyCategory( "", CategoryManager.strCategoryQParameter, CategorySortOrder.eQParameter )]
        [PropertyDisplayName( CategoryManager.strDisplayQValue ) ]
        public double QValue 
        { 
            get
            {
                return BaseWrapper.GetQParameter().GetQ();
            }
            set
            {
                // Out-of-range sentinels such as the grid's empty value (double.MaxValue) are
                // turned into 0, which clears the value instead of triggering the range message.
                if ( value >= double.MaxValue || value <= double.MinValue)
                    value = 0;

                double MIN_Q = 0.001;
                double MAX_Q = 1000.0;
                // Zero skips the range check; for example 0.0005 is refused and reported with the
                // 0.001 and 1000 limits, while 1000 itself is accepted.
                if(value != 0 && (value < MIN_Q || value > MAX_Q))
                {
                    RockSupportMessageBox.Show( string.Format( PriveLia.RockSupport.Properties.Resource.strErrValueOutsideBoundaries, MIN_Q, MAX_Q) );
                        return;
                }
                // Written only after the range check passes, so a refused value leaves the stored
                // Q unchanged.
                BaseWrapper.GetQParameter().SetQ(value);

            }
        }
        /// <summary>
        /// RQD percentage edited through QParameterEditor; 0 is stored as not set, otherwise the
        /// value must be between 10 and 100 inclusive.
        /// </summary>
        [Editor( typeof(QParameterEditor ), typeof(UITypeEditor ) )]
        [RefreshProperties( RefreshProperties.All )]
        [TypeConverterAttribute( typeof(QParameterConverter ) )]
        [PropertyOrder( PropertySortOrder.eQRQD )]
        [PropertyCategory( "", CategoryManager.strCategoryQParameter, CategorySortOrder.eQParameter )]
        [PropertyDisplayName( CategoryManager.strDisplayRQD )]
        public double RQD 
        { 
            get
            {
                  return BaseWrapper.GetQParameter().GetRQD();
            }
            set
            {
                double MIN_RQD = 10.0;
                double MAX_RQD = 100.0;
                if (value != 0)
                {
                    // Values such as 5 are refused with a message naming the 10 and 100 limits and
                    // the stored RQD stays as it was.
                    if( value < MIN_RQD || value > MAX_RQD )
                    {
                        RockSupportMessageBox.Show( string.Format( PriveLia.RockSupport.Properties.Resource.strErrValueOutsideBoundaries, MIN_RQD, MAX_RQD) );
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetRQD( value );
            }
        }
        /// <summary>
        /// Jn, where 0 means not set and any other value must be between 0.5 and 60 inclusive;
        /// unlike QValue, double.MaxValue is not mapped to 0 and is refused here by the range
        /// check.
        /// </summary>
        [Editor( typeof(QParameterEditor ), typeof(UITypeEditor ) )]
        [RefreshProperties( RefreshProperties.All )]
        [TypeConverterAttribute( typeof(QParameterConverter ) )]
        [PropertyOrder( PropertySortOrder.eQJn )]
        [PropertyCategory( "", CategoryManager.strCategoryQParameter, CategorySortOrder.eQParameter )]
        [PropertyDisplayName( CategoryManager.strDisplayJn ) ]
        public double Jn 
        { 
            get
            {
                  return BaseWrapper.GetQParameter().GetJn();
            }
            set
            {

                double MIN_JN = 0.5;
                double MAX_JN = 60.0;
                if(value != 0)
                {
                    if( value < MIN_JN || value > MAX_JN )
                    {
                        RockSupportMessageBox.Show( string.Format( PriveLia.RockSupport.Properties.Resource.strErrValueOutsideBoundaries, MIN_JN, MAX_JN) );
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetJn(value);
            }
        }
        /// <summary>
        /// Jr, where 0 means not set and any other value must be between 0.5 and 5 inclusive; for
        /// example 6 is refused.
        /// </summary>
        [Editor( typeof(QParameterEditor ), typeof(UITypeEditor ) )]
        [RefreshProperties( RefreshProperties.All )]
        [TypeConverterAttribute( typeof(QParameterConverter ) )]
        [PropertyOrder( PropertySortOrder.eQJr )]
        [PropertyCategory( "", CategoryManager.strCategoryQParameter, CategorySortOrder.eQParameter )]
        [PropertyDisplayName( CategoryManager.strDisplayJr ) ]
        public double Jr 
        { 
            get
            {
                  return BaseWrapper.GetQParameter().GetJr();
            }
            set
            {
                double MIN_JR = 0.5;
                double MAX_JR = 5.0;
                if(value != 0)
                {
                    if( value < MIN_JR || value > MAX_JR )
                    {
                        RockSupportMessageBox.Show( string.Format( PriveLia.RockSupport.Properties.Resource.strErrValueOutsideBoundaries, MIN_JR, MAX_JR) );
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetJr(value);
            }
        }
        /// <summary>
        /// Ja, where 0 means not set and any other value must be between 0.75 and 20 inclusive; for
        /// example 0.5 is refused.
        /// </summary>
        [Editor( typeof(QParameterEditor ), typeof(UITypeEditor ) )]
        [RefreshProperties( RefreshProperties.All )]
        [TypeConverterAttribute( typeof(QParameterConverter ) )]
        [PropertyOrder( PropertySortOrder.eQJa )]
        [PropertyCategory( "", CategoryManager.strCategoryQParameter, CategorySortOrder.eQParameter )]
        [PropertyDisplayName( CategoryManager.strDisplayJa ) ]
        public double Ja 
        { 
            get
            {
                  return BaseWrapper.GetQParameter().GetJa();
            }
            set
            {
                double MIN_JA = 0.75;
                double MAX_JA = 20;
                if(value != 0)
                {
                    if( value < MIN_JA || value > MAX_JA)
                    {
                        RockSupportMessageBox.Show( string.Format( PriveLia.RockSupport.Properties.Resource.strErrValueOutsideBoundaries, MIN_JA, MAX_JA) );
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetJa(value);
            }
        }
        /// <summary>
        /// Jw, where 0 means not set and any other value must be between 0.05 and 1 inclusive; for
        /// example 1.5 is refused.
        /// </summary>
        [Editor( typeof(QParameterEditor ), typeof(UITypeEditor ) )]
        [RefreshProperties( RefreshProperties.All )]
        [TypeConverterAttribute( typeof(QParameterConverter ) )]
        [PropertyOrder( PropertySortOrder.eQJw )]
        [PropertyCategory( "", CategoryManager.strCategoryQParameter, CategorySortOrder.eQParameter )]
        [PropertyDisplayName( CategoryManager.strDisplayJw ) ]
        public double Jw 
        { 
            get
            {
                  return BaseWrapper.GetQParameter().GetJw();
            }
            set
            {
                double MIN_JW = 0.05;
                double MAX_JW = 1.0;
                if(value != 0)
                {
                    if( value < MIN_JW || value > MAX_JW )
                    {
                        RockSupportMessageBox.Show( string.Format( PriveLia.RockSupport.Properties.Resource.strErrValueOutsideBoundaries, MIN_JW, MAX_JW) );
                        return;
                    }   
                }
                BaseWrapper.GetQParameter().SetJw(value);
            }
        }
        /// <summary>
        /// SRF, where 0 means not set and any other value must be between 0.5 and 400 inclusive;
        /// for example 0.25 is refused.
        /// </summary>
        [Editor( typeof(QParameterEditor ), typeof(UITypeEditor ) )]
        [RefreshProperties( RefreshProperties.All )]
        [TypeConverterAttribute( typeof(QParameterConverter ) )]
        [PropertyOrder( PropertySortOrder.eQSRF )]
        [PropertyCategory( "", CategoryManager.strCategoryQParameter, CategorySortOrder.eQParameter )]
        [PropertyDisplayName( CategoryManager.strDisplaySRF ) ]
        public double SRF 
        { 
            get
            {
                  return BaseWrapper.GetQParameter().GetSRF();
            }
            set
            {
                double MIN_SRF = 0.5;
                double MAX_SRF = 400.0;
                if(value != 0)
                {
                    if( value < MIN_SRF || value > MAX_SRF )
                    {
                        RockSupportMessageBox.Show( string.Format( PriveLia.RockSupport.Properties.Resource.strErrValueOutsideBoundaries, MIN_SRF, MAX_SRF) );
                        return;
                    }
                }
                BaseWrapper.GetQParameter().SetSRF(value);
            }
        }
        #endregion
        #region MaterialProps
        /// <summary>
        /// Private, hidden flags read from the material record; they require a material record to
        /// exist, since GetGeologyMaterial is called without checking HasGeologyMaterial.
        /// </summary>
        [Browsable( false )]
        bool HasType
        {
            get
            {
                return BaseWrapper.GetGeologyMaterial().HasType();
            }
        }
        [Browsable( false )]    
        bool HasColor
        {
            get
            {
                return BaseWrapper.GetGeologyMaterial().HasColor();
            }
        }
        [Browsable( false )]    
        bool HasStructure
        {
            get
            {
                return BaseWrapper.GetGeologyMaterial().HasStructure();
            }
        }
        [Browsable( false )]    
        bool HasTexture
        {
            get
            {
                return BaseWrapper.GetGeologyMaterial().HasTexture();
            }
        }
        [Browsable( false )]    
        public bool HasGrainSize
        {
            get
            {
                return BaseWrapper.GetGeologyMaterial().HasGrainSize();
            }
        }
        [Browsable( false )]    
        public bool HasWeatheringDegree
        {
            get
            {
                return BaseWrapper.GetGeologyMaterial().HasWeatheringDegree();
            }
        }
        [Browsable( false )]    
        public bool HasCompressionStrength
        {
            get
            {
                return BaseWrapper.GetGeologyMaterial().HasCompressionStrength();
            }
        }


  
        /// <summary>
        /// Material type code shown through MaterialTypeConverter; GetProperties shows it whenever
        /// the registration has a material record, whatever the entity type.
        /// </summary>
        [TypeConverterAttribute( typeof(MaterialTypeConverter ) )]
        [PropertyOrder( PropertySortOrder.eMaterialType )]
        [PropertyCategory( "", CategoryManager.strCategoryGeologyMaterial, CategorySortOrder.eGeologyMaterial )]
        [PropertyDisplayName( CategoryManager.strDisplayMaterialType )]
        public int MaterialType 
        {
            get
            {
                return BaseWrapper.GetGeologyMaterial().GetType();
            }
            set
            {
                BaseWrapper.GetGeologyMaterial().SetType(value);
            }
        }
        /// <summary>
        /// Rock-type colour stored as free text, separate from EntityColor, and shown whenever a
        /// material record exists.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eMaterialColor )]
        [PropertyCategory( "", CategoryManager.strCategoryGeologyMaterial, CategorySortOrder.eGeologyMaterial )]
        [PropertyDisplayName( CategoryManager.strDisplayRockTypeColor ) ]
        public string RockTypeColor 
        { 
            get
            {
                return BaseWrapper.GetGeologyMaterial().GetColor();
            }
            set
            {
                BaseWrapper.GetGeologyMaterial().SetColor(value);
            }
        }
        /// <summary>
        /// Display colour of the entity; shown only for weakness zones wider than the LT1/GT1 split
        /// on the GT1 side and for rock-type areas and intervals, when a material record exists.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eMaterialPaintColor )]
        [PropertyCategory( "", CategoryManager.strCategoryGeologyMaterial, CategorySortOrder.eGeologyMaterial )]
        [Editor(typeof(MyColorEditor), typeof(UITypeEditor))]
        [PropertyDisplayName( CategoryManager.strDisplayEntityColor ) ]
        public Color EntityColor 
        { 
            get
            {
                // The material stores the colour as an unsigned Win32 COLORREF value, so it is
                // cast to int and decoded with ColorTranslator.FromWin32.
                return ColorTranslator.FromWin32((int)BaseWrapper.GetGeologyMaterial().GetEntityColor());
            }
            set
            {
                // Encoded back with ColorTranslator.ToWin32 and cast to UInt32 for storage; alpha
                // is not part of that encoding.
                BaseWrapper.GetGeologyMaterial().SetEntityColor((UInt32)ColorTranslator.ToWin32(value));
            }
        }
        /// <summary>
        /// Structure code of the material; GetProperties shows it for both weakness-zone types and
        /// for rock-type areas and intervals.
        /// </summary>
        [TypeConverterAttribute( typeof(MaterialStructureConverter) )]
        [PropertyOrder( PropertySortOrder.eMaterialStructure )]
        [PropertyCategory( "", CategoryManager.strCategoryGeologyMaterial, CategorySortOrder.eGeologyMaterial )]
        [PropertyDisplayName( CategoryManager.strDisplayStructure )]
        public int Structure 
        { 
            get
            {
                return BaseWrapper.GetGeologyMaterial().GetStructure();
            }
            set
            {
                BaseWrapper.GetGeologyMaterial().SetStructure(value);
            }
        }
        /// <summary>
        /// Texture code; GetProperties shows it only for rock-type areas and intervals with a
        /// material record.
        /// </summary>
        [TypeConverterAttribute( typeof(MaterialTextureConverter ) )]
        [PropertyOrder( PropertySortOrder.eMaterialTexture )]
        [PropertyCategory( "", CategoryManager.strCategoryGeologyMaterial, CategorySortOrder.eGeologyMaterial )]
        [PropertyDisplayName( CategoryManager.strDisplayTexture )]
        public int Texture 
        { 
            get
            {
                return BaseWrapper.GetGeologyMaterial().GetTexture();
            }
            set
            {   
                BaseWrapper.GetGeologyMaterial().SetTexture(value);
            }
        }
        /// <summary>
        /// Grain-size code; shown under the same rule as Texture.
        /// </summary>
        [TypeConverterAttribute( typeof(MaterialGrainSizeConverter ) )]
        [PropertyOrder( PropertySortOrder.eMaterialGrainSize )]
        [PropertyCategory( "", CategoryManager.strCategoryGeologyMaterial, CategorySortOrder.eGeologyMaterial )]
        [PropertyDisplayName( CategoryManager.strDisplayGrainSize ) ]
        public int GrainSize 
        { 
            get
            {
                return BaseWrapper.GetGeologyMaterial().GetGrainSize();
            }
            set
            {
                BaseWrapper.GetGeologyMaterial().SetGrainSize(value);
            }
        }
        /// <summary>
        /// Compressive-strength class code; shown under the same rule as Texture.
        /// </summary>
        [TypeConverterAttribute( typeof(MaterialStrengthConverter ) )]
        [PropertyOrder( PropertySortOrder.eMaterialCompressionStrength )]
        [PropertyCategory( "", CategoryManager.strCategoryGeologyMaterial, CategorySortOrder.eGeologyMaterial )]
        [PropertyDisplayName( CategoryManager.strDisplayCompressionStrength ) ]
        public int CompressionStrength 
        { 
            get
            {
                return BaseWrapper.GetGeologyMaterial().GetCompressionStrength();
            }
            set
            {
                BaseWrapper.GetGeologyMaterial().SetCompressionStrength(value);
            }
        }
        /// <summary>
        /// Weathering-degree code; shown under the same rule as Structure.
        /// </summary>
        [TypeConverterAttribute( typeof(RockWeatheringDegreeConverter ) )]
        [PropertyOrder( PropertySortOrder.eMaterialWeatheringDegree )]
        [PropertyCategory( "", CategoryManager.strCategoryGeologyMaterial, CategorySortOrder.eGeologyMaterial )]
        [PropertyDisplayName( CategoryManager.strDisplayWeatheringDegree ) ]
        public int WeatheringDegree 
        { 
            get
            {
                return BaseWrapper.GetGeologyMaterial().GetWeatheringDegree();
            }
            set
            {
                BaseWrapper.GetGeologyMaterial().SetWeatheringDegree(value);
            }
        }
        /// <summary>
        /// Yes/no shown through YesNoTypeConverter as 1 or 0; on write only exactly 1 means yes,
        /// any other value is stored as no.
        /// </summary>
        [TypeConverterAttribute( typeof(YesNoTypeConverter ) )]
        [PropertyOrder( PropertySortOrder.eMaterialWeaknessZone )]
        [PropertyCategory( "", CategoryManager.strCategoryGeologyMaterial, CategorySortOrder.eGeologyMaterial )]
        [PropertyDisplayName( CategoryManager.strDisplayWeaknessZone ) ]
        public int WeaknessZone 
        { 
            get
            {
                if (BaseWrapper.GetGeologyMaterial().IsWeaknessZone())
                    return 1;
                else
                    return 0;
            }
            set
            {
                BaseWrapper.GetGeologyMaterial().SetWeaknessZone( value == 1 ? true : false );
            }
        }
        #endregion
        /// <summary>
        /// These three clear calls are forwarded to the wrapper; GetProperties consults the
        /// matching Has flags when it next runs, which decides whether the related fields stay
        /// visible.
        /// </summary>
        public virtual void ClearGeologyMaterial( )
        {
            BaseWrapper.ClearGeologyMaterial( );
        }
        public virtual void ClearQParameter( )
        {
            BaseWrapper.ClearQParameter( );
        }
        public virtual void ClearStrikeDip( )
        {
            BaseWrapper.ClearStrikeDip(  );
        }
        /// <summary>
        /// Adds the native point held by geoPoint; a null geoPoint throws before anything is added.
        /// </summary>
        public virtual void AddGeoPoint( GeoPoint geoPoint )
        {
            BaseWrapper.AddGeoPoint( geoPoint.Wrapper );
        }
        /// <summary>
        /// Used by the GeoPoints setter before it re-adds the new set.
        /// </summary>
        public virtual void RemoveAllGeoPoints( )
        {
            BaseWrapper.RemoveAllGeoPoints( );
        }
        /// <summary>
        /// Point count as reported by the wrapper, returned as a short.
        /// </summary>
        public virtual short NumberOfPoints( )
        {
            return BaseWrapper.NumberOfPoints( );
        }
        #region ICustomTypeDescriptor Members

    

 

        /// <summary>
        /// These ICustomTypeDescriptor members pass noCustomTypeDesc = true, so TypeDescriptor
        /// answers from plain reflection on this type rather than calling back into this
        /// descriptor.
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
        /// Returns the properties a grid may show for this registration; the attributes argument is
        /// not used, and the list is filtered by name using the rules below.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            System.ComponentModel.PropertyDescriptorCollection orginalPds = null;
            System.ComponentModel.PropertyDescriptorCollection filteredPds = null; 
            try
            {
                // Starts from the full reflected set of this object's properties, then copies over
                // only those that pass their rule.
                orginalPds = System.ComponentModel.TypeDescriptor.GetProperties(this);
            
                // Starts empty; properties with no rule of their own reach the final else branch
                // and are always copied.
                filteredPds = new System.ComponentModel.PropertyDescriptorCollection(new System.ComponentModel.PropertyDescriptor[0]);

                // Each rule reads live state through Type, GeoLocationType and the Has flags, so
                // the result can change as soon as any of them changes.
                foreach(PropertyDescriptor pd in orginalPds)
                {
                    // Material type depends only on a material record being present, not on entity
                    // type.
                    if(pd.Name == "MaterialType")
                    {
                        if (HasGeologyMaterial)
                        {
                            filteredPds.Add(pd);
                        }
                    }
                    else if (pd.Name == "EntityColor")
                    {
                        // EntityColor requires one of three entity types and a material record.
                        if ((Type == GeologyEntity.eGeoEntityWeaknessZoneGT1 || 
                             Type == GeologyEntity.eGeoEntityRockTypeArea || 
                             Type == GeologyEntity.eGeoEntityRockTypeInterval) && HasGeologyMaterial)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "WeaknessZone")
                    {
                        // WeaknessZone appears only for rock-type areas and intervals with a
                        // material record.
                        if ((Type == GeologyEntity.eGeoEntityRockTypeArea || 
                             Type == GeologyEntity.eGeoEntityRockTypeInterval) && HasGeologyMaterial)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "RockTypeColor")
                    {
                        if (HasGeologyMaterial)
                        {
                            filteredPds.Add(pd);
                        }

                    } else if(pd.Name == "WeatheringDegree")
                    {
                        // WeatheringDegree and Structure share a rule: both weakness-zone types or
                        // rock-type areas and intervals, with a material record.
                        if ((Type == GeologyEntity.eGeoEntityWeaknessZoneGT1 ||
                             Type == GeologyEntity.eGeoEntityWeaknessZoneLT1 ||
                             Type == GeologyEntity.eGeoEntityRockTypeArea || 
                             Type == GeologyEntity.eGeoEntityRockTypeInterval) && HasGeologyMaterial)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "Structure")
                    {
                        if ((Type == GeologyEntity.eGeoEntityWeaknessZoneGT1 ||
                             Type == GeologyEntity.eGeoEntityWeaknessZoneLT1 ||
                             Type == GeologyEntity.eGeoEntityRockTypeArea || 
                             Type == GeologyEntity.eGeoEntityRockTypeInterval) && HasGeologyMaterial)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "Texture")
                    {
                        // Texture, CompressionStrength and GrainSize share the narrower rule of
                        // rock-type area or interval with a material record.
                        if ((Type == GeologyEntity.eGeoEntityRockTypeArea || 
                             Type == GeologyEntity.eGeoEntityRockTypeInterval) && HasGeologyMaterial)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "CompressionStrength")
                    {
                        if ((Type == GeologyEntity.eGeoEntityRockTypeArea || 
                             Type == GeologyEntity.eGeoEntityRockTypeInterval) && HasGeologyMaterial)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "GrainSize")
                    {
                        if ((Type == GeologyEntity.eGeoEntityRockTypeArea || 
                             Type == GeologyEntity.eGeoEntityRockTypeInterval) && HasGeologyMaterial)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "QValue")
                    {
                        // The seven Q-parameter properties all depend only on HasQParameter.
                        if (HasQParameter)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "RQD")
                    {
                        if (HasQParameter)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "Jn")
                    {
                        if (HasQParameter)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "Jr")
                    {
                        if (HasQParameter)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "Ja")
                    {
                        if (HasQParameter)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "Jw")
                    {
                        if (HasQParameter)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "SRF")
                    {
                        if (HasQParameter)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "RelativeTo")
                    {
                        // RelativeTo, Strike and Dip are shown only when a strike/dip record
                        // exists.
                        if (HasStrikeDip)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "Strike")
                    {
                        if (HasStrikeDip)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "Dip")
                    {
                        if (HasStrikeDip)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "RockBurstType")
                    {
                        // RockBurstType depends only on a rock-burst record existing.
                        if (HasRockBurst)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "LeftSectorBoundary" || pd.Name == "RightSectorBoundary" )
                    {
                        // The plain sector boundaries are shown only for segment registrations
                        // when the blast direction is not inverted.
                        if ( GeoLocationType == structure.GeologyRegistration.eGeoLocationType.eGeoLocationTypeSegment && !m_globalData.IsBlastDirectionInverted )
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "InverseLeftSectorBoundary" || pd.Name == "InverseRightSectorBoundary")
                    {
                        // The inverse pair replaces them under inversion, so at most one pair of
                        // boundary fields is offered at a time.
                        if( GeoLocationType == structure.GeologyRegistration.eGeoLocationType.eGeoLocationTypeSegment && m_globalData.IsBlastDirectionInverted )
                        {
                            filteredPds.Add(pd);
                        }
                    }
                    else if(pd.Name == "FromChainage" || pd.Name == "ToChainage")
                    {
                        // Chainages apply only to segment registrations.
                        if (GeoLocationType == structure.GeologyRegistration.eGeoLocationType.eGeoLocationTypeSegment)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "TextRotation")
                    {
                        // Rotation is offered only for text entities.
                        if (Type == GeologyEntity.eGeoEntityText)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "TextAlignement")
                    {
                        // && binds tighter than ||, so this reads (segment and not rock-burst
                        // interval) or rock-type interval.
                        if (GeoLocationType == structure.GeologyRegistration.eGeoLocationType.eGeoLocationTypeSegment && 
                            Type != GeologyEntity.eGeoEntityRockBurstInterval  ||
                            Type == GeologyEntity.eGeoEntityRockTypeInterval)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "Frequency")
                    {
                        // Frequency is shown for every entity type except foliation, crack, gouge
                        // fault and both weakness-zone types.
                        if (Type != GeologyEntity.eGeoEntityFoliation && Type != GeologyEntity.eGeoEntityCrack && Type != GeologyEntity.eGeoEntityGougeFault && Type != GeologyEntity.eGeoEntityWeaknessZoneLT1 && Type != GeologyEntity.eGeoEntityWeaknessZoneGT1)
                        {
                            filteredPds.Add(pd);
                        }
                    } else if(pd.Name == "Width")
                    {
                        // Width is shown only for both weakness-zone types, cracks and gouge
                        // faults, the complement of most of the Frequency exclusions.
                        if (Type == GeologyEntity.eGeoEntityWeaknessZoneLT1 || Type == GeologyEntity.eGeoEntityWeaknessZoneGT1 || Type == GeologyEntity.eGeoEntityCrack || Type == GeologyEntity.eGeoEntityGougeFault)
                        {
                            filteredPds.Add(pd);
                        }
                    }
                    else if (pd.Name == "Text")
                    {
                        // Text and Comment split by type, so exactly one of the two views of the
                        // stored comment is offered.
                        if (Type == GeologyEntity.eGeoEntityText)
                        {
                            filteredPds.Add(pd); 
                        }
                    }
                    else if (pd.Name == "Comment")
                    {
                        if (Type != GeologyEntity.eGeoEntityText)
                        {
                            filteredPds.Add(pd);
                        }
                    }
                    else
                    {
                        // Any property without a rule of its own, such as GeologyType, Surveyor,
                        // DateTime or TextRotation's neighbours, is always copied.
                        filteredPds.Add(pd);
                    }
                }
            }
            catch(Exception)
            {
            }

            // If an exception is raised inside the loop, whatever was copied so far is returned;
            // if it is raised before the collection is created, null is returned.
            return filteredPds;
        }

        /// <summary>
        /// Returns the full reflected set with no filtering, so only callers that pass an attribute
        /// array get the filtered list.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        /// <summary>
        /// The properties are all defined on this object, so it is always their owner.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion
    }
}
