/*
 * Presents a bolt group as an editable object for a property grid. Each property forwards to a
 * structure.RockSupportBoltGroup held in the inherited m_wrapper, or to the technical
 * specification that wrapper returns. Attributes choose which properties are shown and set their
 * order, category and display name. Numeric setters reject zero, negative and MaxValue entries
 * with a message box and keep the old value. Bolt type, diameter and length are also checked as a
 * process code against the current reference line, and the old value is restored when that check
 * fails.
 */
using System.ComponentModel;
using PriveLia.RockSupport.Properties;

namespace PriveLia.RockSupport
{
    public class RockSupportBoltGroup : Support
    {
        /// <summary>
        /// Typed view of m_wrapper; the getter casts, so m_wrapper must hold a
        /// structure.RockSupportBoltGroup.
        /// </summary>
        [Browsable( false )]
        public structure.RockSupportBoltGroup Wrapper
        {
            get { return (structure.RockSupportBoltGroup)this.m_wrapper; }
            set { this.m_wrapper = value; }
        }

        [Browsable( false )]
        public double Angle
        {
            get { return this.Wrapper.GetAngle(); }
            set { this.Wrapper.SetAngle( value ); }
        }

        /// <summary>
        /// Hidden from the grid, so its category and order attributes only take effect if Browsable
        /// is switched on.
        /// </summary>
        [TypeConverter( typeof( DefaultIntConverter ) )]
        [PropertyOrder( PropertySortOrder.eBlastNumber ), PropertyCategory( "", "strCategorySurvey", CategorySortOrder.eSurvey ), Browsable( false )]
        public double CenterDistanceCircumference
        {
            get { return this.Wrapper.GetCenterDistanceCircumference(); }
            set { this.Wrapper.SetCenterDistanceCircumference( value ); }
        }

        [Browsable( false )]
        public structure.BoltDirection BoltDirection
        {
            get { return this.Wrapper.GetDirectionCode(); }
            set { this.Wrapper.SetDirectionCode( value ); }
        }

        [TypeConverter( typeof( DefaultIntConverter ) )]
        [PropertyOrder( PropertySortOrder.eNumberOfBolts ), PropertyCategory( "", "strCategorySurvey", CategorySortOrder.eSurvey )]
        [PropertyDisplayName( "strDisplayNumberOfBolts" )]
        public int NumberOfBolts
        {
            get { return this.Wrapper.GetNumberOfBolts(); }
            set
            {
                // Zero or a negative count shows a message and returns without touching the
                // wrapper; for example, entering 0 leaves the previous count in place.
                if( value <= 0 )
                {
                    RockSupportMessageBox.Show( Properties.Resource.strErrValueCanNotBeZero );
                    return;
                }

                // int.MaxValue is handled as an empty entry and rejected in the same way.
                if( value == int.MaxValue )
                {
                    RockSupportMessageBox.Show( Properties.Resource.strErrValueCanNotBeEmtpy );
                    return;
                }

                this.Wrapper.SetNumberOfBolts( value );
            }

        }

        /// <summary>
        /// Bolt type, corrosion protection, diameter, length and plate all read and write through
        /// the object this returns.
        /// </summary>
        [Browsable( false )]
        public structure.BoltTechnicalSpecification TechnicalSpecification
        {
            get { return this.Wrapper.GetTechnicalSpecification(); }
            set { this.Wrapper.SetTechnicalSpecification( value ); }
        }

        [PropertyOrder( PropertySortOrder.eBoltType ), TypeConverter( typeof( BoltTypeConverter ) ),
        PropertyCategory( "", "strCategoryProcescode", CategorySortOrder.eProcesscode )]
        [PropertyDisplayName( "strDisplayBoltType" )]
        public int BoltType
        {
            get { return this.TechnicalSpecification.GetBoltType(); }
            set
            {
                // The old type is saved so it can be put back if validation fails.
                int i = this.TechnicalSpecification.GetBoltType();
                this.TechnicalSpecification.SetBoltType( value );

                // The validator checks the wrapper's state, so the new type must be set before
                // this call; on failure the message is shown and the saved type is written back.
                if( !structure.RockSupportValidator.IsValidProcessCode( m_globalData.CurrRefLine, this.BaseWrapper ) )
                {
                    RockSupportMessageBox.Show( Properties.Resource.strErrInvalidProcessCodeparameter );
                    this.TechnicalSpecification.SetBoltType( i );
                }
            }
        }

        /// <summary>
        /// Written without any check.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eCorrosionProtectionType), TypeConverter( typeof( CorrosionProtectionTypeConverter ) ),
        PropertyCategory( "", "strCategoryAdditional", CategorySortOrder.eAdditional )]
        [PropertyDisplayName( "strDisplayCorrosionProtectionType" )]
        public int CorrosionProtection
        {
            get { return this.TechnicalSpecification.GetCorrosionProtection(); }
            set { this.TechnicalSpecification.SetCorrosionProtection( value ); }
        }

        [TypeConverter( typeof( DefaultDoubleConverter ) )]
        [PropertyOrder( PropertySortOrder.eDiameter ), PropertyCategory( "", "strCategoryProcescode", CategorySortOrder.eProcesscode )]
        [PropertyDisplayName( "strDisplayBoltDiameter" )]
        public double Diameter
        {
            get { return this.TechnicalSpecification.GetDiameter(); }
            set
            {
                // Same rules as NumberOfBolts, with double.MaxValue as the empty entry: 0 or -2.5
                // is refused before the current diameter is even read.
                if( value <= 0 )
                {
                    RockSupportMessageBox.Show( Properties.Resource.strErrValueCanNotBeZero );
                    return;
                }

                if( value == double.MaxValue )
                {
                    RockSupportMessageBox.Show( Properties.Resource.strErrValueCanNotBeEmtpy );
                    return;
                }

                // Same set, validate and restore sequence as BoltType: setting 32 when that
                // diameter gives no valid process code shows the error and writes f back.
                double f = this.TechnicalSpecification.GetDiameter();
                this.TechnicalSpecification.SetDiameter( value );

                if( !structure.RockSupportValidator.IsValidProcessCode( m_globalData.CurrRefLine, this.BaseWrapper ) )
                {
                    RockSupportMessageBox.Show( Properties.Resource.strErrInvalidProcessCodeparameter );
                    this.TechnicalSpecification.SetDiameter( f );
                }
            }
        }

        /// <summary>
        /// Stored as the wrapper's presentation-style enum; the int is cast in both directions with
        /// no range check.
        /// </summary>
        [PropertyOrder( PropertySortOrder.RockSupportBoltPresentation ), TypeConverter( typeof( BoltPresentationTypeConverter ) ),
        PropertyCategory( "", "strCategorySurvey", CategorySortOrder.eSurvey )]
        [PropertyDisplayName( "strDisplayBoltPresentationType" )]
        public int BoltPresentationType
        {
            get { return (int)this.Wrapper.GetPresentationStyle(); }
            set { this.Wrapper.SetPresentationStyle( (structure.RockSupportBoltPresentationStyle)value ); }
        }


        [TypeConverter( typeof( DefaultDoubleConverter ) )]
        [PropertyOrder( PropertySortOrder.eBoltLength ), PropertyCategory( "", "strCategoryProcescode", CategorySortOrder.eProcesscode )]
        [PropertyDisplayName( "strDisplayBoltLength" )]
        public double Length
        {
            get { return this.TechnicalSpecification.GetLength(); }
            set
            {
                if( value <= 0 )
                {
                    RockSupportMessageBox.Show( Properties.Resource.strErrValueCanNotBeZero );
                    return;
                }

                if( value == double.MaxValue )
                {
                    RockSupportMessageBox.Show( Properties.Resource.strErrValueCanNotBeEmtpy );
                    return;
                }

                // Length follows the Diameter pattern: range check, save l, set, validate, then
                // restore l on failure.
                double l = this.TechnicalSpecification.GetLength();
                this.TechnicalSpecification.SetLength( value );

                if( !structure.RockSupportValidator.IsValidProcessCode( m_globalData.CurrRefLine, this.BaseWrapper ) )
                {
                    RockSupportMessageBox.Show( Properties.Resource.strErrInvalidProcessCodeparameter );
                    this.TechnicalSpecification.SetLength( l );
                }
            }
        }

        /// <summary>
        /// Unchecked, like CorrosionProtection.
        /// </summary>
        [PropertyOrder( PropertySortOrder.eBoltPlateType ), TypeConverter( typeof( BoltPlateTypeConverter ) ),
        PropertyCategory( "", "strCategoryAdditional", CategorySortOrder.eAdditional )]
        [PropertyDisplayName( "strDisplayBoltPlateType" )]
        public int Plate
        {
            get { return this.TechnicalSpecification.GetPlate(); }
            set { this.TechnicalSpecification.SetPlate( value ); }
        }

        /// <summary>
        /// Hidden override that goes through BaseWrapper and casts between int and
        /// structure.ConstructionLocation.
        /// </summary>
        [Browsable( false )]
        public override int ConstructionLocation
        {
            get { return (int)this.BaseWrapper.GetConstructionLocation(); }
            set { this.BaseWrapper.SetConstructionLocation( (structure.ConstructionLocation)value ); }
        }

        /// <summary>
        /// Creates a fresh wrapper; both constructors label the support with the at-face bolt
        /// resource string.
        /// </summary>
        public RockSupportBoltGroup()
        {
            this.Wrapper = new structure.RockSupportBoltGroup();
            this.SupportType = Resource.strTypeBoltAtFace;
        }

        /// <summary>
        /// Wraps the given structure object directly; a null bolt leaves Wrapper null, so every
        /// property that calls into the wrapper throws.
        /// </summary>
        public RockSupportBoltGroup( structure.RockSupportBoltGroup bolt )
        {
            this.Wrapper = bolt;
            this.SupportType = Resource.strTypeBoltAtFace;
        }

        /// <summary>
        /// Prefixes the base text with the class name and a tab, giving "RockSupportBoltGroup:" and
        /// a tab, followed by base.ToString().
        /// </summary>
        public override string ToString()
        {
            return string.Concat(
                $"{nameof( RockSupportBoltGroup )}:\t",
                base.ToString()
            );
        }
    }

}
