/*
 * Exposes a steel strap to a property grid through the native steel-strap object held by the base
 * class. Strap values are read from that object, and bolt values from the technical specification
 * it returns. The chainage and sector-boundary overrides keep the base behaviour but add their own
 * row order and labels. The inverse boundaries map each side onto the opposite one. Setters that
 * touch process codes or bolt data store the new value, run a validator against the current
 * reference line, and restore the saved value if the check fails. The other checked setters reject
 * a bad value before writing anything.
 */
using System.ComponentModel;
using PriveLia.RockSupport.Properties;
using PriveLia.Support.Services;
using structure;

namespace PriveLia.RockSupport
{
    public class SteelStrap : Support
    {
        /// <summary>
        /// Typed view of the base class wrapper field. The cast throws InvalidCastException if
        /// another type is stored there. The row is hidden from the grid.
        /// </summary>
        [Browsable(false)]
        public structure.BaseSteelStrap Wrapper
        {
            get { return (structure.BaseSteelStrap)m_wrapper; }
            set { m_wrapper = value; }
        }
        /// <summary>
        /// Only adds a strap-specific sort order; reading and writing are left to the base class.
        /// </summary>
        [PropertyOrder(PropertySortOrder.eSteelStrapFromChainage)]
        public override double FromChainage
        {
            get
            {
                return base.FromChainage;
            }
            set
            {
                base.FromChainage = value;
            }
        }
        [PropertyOrder(PropertySortOrder.eSteelStrapToChainage)]
        public override double ToChainage
        {
            get
            {
                return base.ToChainage;
            }
            set
            {
                base.ToChainage = value;
            }
        }

        /// <summary>
        /// Adds a strap-specific order and label to the base left boundary; the value itself is
        /// unchanged.
        /// </summary>
        [PropertyOrder(PropertySortOrder.eSteelStrapLeftBoundary)]
        [PropertyDisplayName("strDisplayFromBoundary")]
        public override int LeftSectorBoundary
        {
            get
            {
                return base.LeftSectorBoundary;
            }
            set
            {
                base.LeftSectorBoundary = value;
            }
        }

        /// <summary>
        /// Crossed mapping: the inverse left boundary reads and writes the base right boundary. It
        /// shares its order and label with RightSectorBoundary.
        /// </summary>
        [PropertyOrder(PropertySortOrder.eSteelStrapRightBoundary)]
        [PropertyDisplayName("strDisplayToBoundary")]
        public override int InverseLeftSectorBoundary
        {
            get
            {
                return base.RightSectorBoundary;
            }
            set
            {
                base.RightSectorBoundary = value;

            }
        }
        [PropertyOrder(PropertySortOrder.eSteelStrapRightBoundary)]
        [PropertyDisplayName("strDisplayToBoundary")]
        public override int RightSectorBoundary
        {
            get
            {
                return base.RightSectorBoundary;
            }
            set
            {
                base.RightSectorBoundary = value;
            }
        }

        /// <summary>
        /// Crossed mapping the other way: the inverse right boundary reads and writes the base left
        /// boundary, with the same order and label as LeftSectorBoundary.
        /// </summary>
        [PropertyOrder(PropertySortOrder.eSteelStrapLeftBoundary)]
        [PropertyDisplayName("strDisplayFromBoundary")]
        public override int InverseRightSectorBoundary
        {
            get
            {
                return base.LeftSectorBoundary;
            }
            set
            {
                base.LeftSectorBoundary = value;
            }
        }
        [PropertyOrder(PropertySortOrder.eLengthOfSteelStraps)]
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayLengthOfSteelStraps")]
        public double TotalLength
        {
            get
            {
                return Wrapper.GetTotalLength();
            }
            set
            {
                // Zero and negative lengths are rejected first.
                if (value <= 0)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeZero);
                    return;
                }

                // double.MaxValue is then rejected with the empty-value message, so only positive
                // finite lengths below it reach the wrapper.
                if (value == double.MaxValue)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                Wrapper.SetTotalLength(value);
            }
        }

        [PropertyOrder(PropertySortOrder.eProcessCode)]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayProcessCodeSteelStrap")]
        public override string ProcessCode
        {
            get
            {
                return Wrapper.GetProcessCode();
            }
            set
            {
                // Only the exact empty string is caught here; null is passed on to the wrapper and
                // the validator.
                if (value == string.Empty)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                // The old code is saved because the validator reads the code from the wrapper. The
                // new code must be written before the check and is replaced by the saved one if
                // the check fails.
                string oldValue = Wrapper.GetProcessCode();
                Wrapper.SetProcessCode(value);
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Resource.strErrInvalidProcessCode);
                    Wrapper.SetProcessCode(oldValue);
                }
            }
        }

        /// <summary>
        /// Has no empty-value check. It is checked with the bolt-specific validator, and the
        /// previous code is restored if that check fails.
        /// </summary>
        [PropertyOrder(PropertySortOrder.eProcessCodeBolts)]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayProcessCodeBolts")]
        public virtual string ProcessCodeBolts
        {
            get
            {
                return Wrapper.GetProcessCodeBolts();
            }
            set
            {
                string oldValue = Wrapper.GetProcessCodeBolts();
                Wrapper.SetProcessCodeBolts(value);
                if (!structure.RockSupportValidator.IsValidProcessCodeBolts(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Resource.strErrInvalidProcessCode);
                    Wrapper.SetProcessCodeBolts(oldValue);
                }
            }
        }

        [PropertyOrder(PropertySortOrder.eSteelStrapBoltType)]
        [TypeConverter(typeof(BoltTypeConverter))]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayBoltType")]
        public int BoltType
        {
            get
            {
                return Wrapper.GetTechnicalSpecification().GetBoltType();
            }
            set
            {
                // Bolt type changes are checked with the bolt-specific validator. The edit goes
                // through the specification object that the wrapper returns, so the saved type is
                // written back through that object.
                int oldValue = Wrapper.GetTechnicalSpecification().GetBoltType();
                Wrapper.GetTechnicalSpecification().SetBoltType(value);
                if (!structure.RockSupportValidator.IsValidProcessCodeBolts(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Resource.strErrInvalidProcessCode);
                    Wrapper.GetTechnicalSpecification().SetBoltType(oldValue);
                }
            }
        }

        [PropertyOrder(PropertySortOrder.eSteelStrapBoltLength)]
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayBoltLength")]
        public double BoltLength
        {
            get
            {
                return Wrapper.GetTechnicalSpecification().GetLength();
            }
            set
            {
                // Zero and negative bolt lengths are rejected before the saved length is read.
                if (value <= 0)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeZero);
                    return;
                }

                // Same save, write, validate and restore order as BoltType. For example, with 3.0
                // stored and 4.0 entered, 3.0 is written back if the bolt process code becomes
                // invalid.
                double tmpLength = Wrapper.GetTechnicalSpecification().GetLength();
                Wrapper.GetTechnicalSpecification().SetLength(value);
                if (!structure.RockSupportValidator.IsValidProcessCodeBolts(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Resource.strErrInvalidProcessCode);
                    Wrapper.GetTechnicalSpecification().SetLength(tmpLength);
                }
            }
        }

        /// <summary>
        /// Unlike ProcessCodeBolts, this is checked with the general process-code validator. A
        /// failing code is replaced by the saved one.
        /// </summary>
        [PropertyOrder(PropertySortOrder.eProcessCodeConcrete)]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayProcessCodeConcrete")]
        public virtual string ProcessCodeConcrete
        {
            get
            {
                return Wrapper.GetProcessCodeConcrete();
            }
            set
            {
                string oldValue = Wrapper.GetProcessCodeConcrete();
                Wrapper.SetProcessCodeConcrete(value);
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Resource.strErrInvalidProcessCode);
                    Wrapper.SetProcessCodeConcrete(oldValue);
                }
            }
        }

        [PropertyOrder(PropertySortOrder.eNumberOfSteelStraps)]
        [TypeConverter(typeof(DefaultIntConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayNumberOfSteelStraps")]
        public int NumberOfSteelStraps
        {
            get
            {
                return Wrapper.GetNumberOfSteelStraps();
            }
            set
            {
                // Zero and negative counts are rejected; any positive count is stored.
                if (value <= 0)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeZero);
                    return;
                }

                Wrapper.SetNumberOfSteelStraps((int)value);
            }
        }

        [PropertyOrder(PropertySortOrder.eSteelStrapType)]
        [TypeConverter(typeof(SteelStrapTypeConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplaySteelStrapType")]
        public int SteelStrapType
        {
            get
            {
                return Wrapper.GetSteelStrapType();
            }
            set
            {
                // Passed straight to the wrapper; the converter on this property supplies the
                // choices shown in the grid.
                Wrapper.SetSteelStrapType(value);
            }
        }

        [PropertyOrder(PropertySortOrder.eSteelStrapCorrosionProtectionType)]
        [TypeConverter(typeof(CorrosionProtectionTypeConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayCorrosionProtectionSteelStrap")]
        public int CorrosionProtection
        {
            get
            {
                // Corrosion protection of the strap itself, held on the wrapper.
                // CorrosionProtectionBolt holds the bolts' value on the technical specification.
                return Wrapper.GetCorrosionProtection();
            }
            set
            {
                Wrapper.SetCorrosionProtection(value);
            }
        }

        [PropertyOrder(PropertySortOrder.eNumberOfBolts)]
        [TypeConverter(typeof(DefaultIntConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayNumberOfBolts")]
        public int NumberOfBolts
        {
            get
            {
                return Wrapper.GetNumberOfBolts();
            }
            set
            {
                // Passed to the wrapper with no range check.
                Wrapper.SetNumberOfBolts((int)value);
            }
        }

        [PropertyOrder(PropertySortOrder.eSteelStrapCorrosionProtectionBolt)]
        [TypeConverter(typeof(CorrosionProtectionTypeConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayCorrosionProtectionBolt")]
        public int CorrosionProtectionBolt
        {
            get
            {
                return Wrapper.GetTechnicalSpecification().GetCorrosionProtection();
            }
            set
            {
                Wrapper.GetTechnicalSpecification().SetCorrosionProtection(value);
            }
        }

        [PropertyOrder(PropertySortOrder.eQuantityM3)]
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayQuantity")]
        public double Quantity
        {
            get
            {
                // Read and written directly on the wrapper, with no check.
                return Wrapper.GetQuantity();
            }
            set
            {
                Wrapper.SetQuantity(value);
            }
        }
        /// <summary>
        /// Creates a new native steel strap and sets the steel-strap type label.
        /// </summary>
        public SteelStrap()
        {
            Wrapper = new structure.BaseSteelStrap();
            SupportType = Resource.strTypeSteelStrap;
        }

        /// <summary>
        /// Wraps the given native strap as it is and sets the same type label.
        /// </summary>
        public SteelStrap(structure.BaseSteelStrap src)
        {
            Wrapper = src;
            SupportType = Resource.strTypeSteelStrap;
        }

        /// <summary>
        /// Puts a fixed label and a tab before the base class text.
        /// </summary>
        public override string ToString()
        {
            string result = "Net" + ":\t" + base.ToString();
            return result;
        }



    }
}
