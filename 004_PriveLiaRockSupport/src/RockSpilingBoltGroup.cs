/*
 * Exposes a spiling bolt group to a property grid by forwarding each property to a native
 * structure object, either the group itself or the technical specification it returns. Attributes
 * set each row's order, category, display text and converter. Setters check a value before storing
 * it, and a rejected value only shows a message box, so the stored value stays as it was. Diameter
 * and Length are first written and then checked against the current reference line held in the
 * shared global data, and they are put back if the check fails. The from-chainage read depends on
 * the drilling direction, so that property and DrillingDirection are linked.
 */
using System.ComponentModel;
using PriveLia.RockSupport.Properties;
using PriveLia.Support.Services;
using structure;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
    public class RockSpilingBoltGroup : Support
    {
        /// <summary>
        /// Typed view of the wrapper field kept by the base class. The cast throws
        /// InvalidCastException if that field holds an object of another type. Browsable(false)
        /// keeps this row out of the property grid.
        /// </summary>
        [Browsable(false)]
        public structure.RockSupportBoltGroup Wrapper
        {
            get { return (structure.RockSupportBoltGroup)m_wrapper; }
            set { m_wrapper = value; }
        }
        [PropertyOrder(PropertySortOrder.eAngle)]
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayBoltDirection")]
        public double Angle
        {
            get
            {
                return Wrapper.GetAngle();
            }
            set
            {
                // Accepts 0 to 90 inclusive. For example, 90 is stored and 95 is rejected. A
                // rejected entry raises no exception, so the grid keeps showing the old angle.
                if (value < 0 || value > 90)
                {
                    RockSupportMessageBox.Show(Resource.strErrInvalidAngle);
                    return;
                }

                Wrapper.SetAngle(value);
            }
        }

        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eCenterDistanceCircumference)]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayCenterDistanceCircumference")]
        public double CenterDistanceCircumference
        {
            get
            {
                return Wrapper.GetCenterDistanceCircumference();
            }
            set
            {
                // Only negative values are rejected here; zero is stored.
                if (value < 0)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeNegative);
                    return;
                }

                Wrapper.SetCenterDistanceCircumference(value);
            }
        }

        /// <summary>
        /// Hidden from the grid. The value goes straight to the wrapper with no check.
        /// </summary>
        [TypeConverter(typeof(BoltDirectionConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayBoltDirection")]
        [Browsable(false)]
        public structure.BoltDirection BoltDirection
        {
            get
            {
                return Wrapper.GetDirectionCode();
            }
            set
            {
                Wrapper.SetDirectionCode(value);
            }
        }

        [TypeConverter(typeof(DefaultIntConverter))]
        [PropertyOrder(PropertySortOrder.eNumberOfBolts)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayNumberOfBolts")]
        public int NumberOfBolts
        {
            get
            {
                return Wrapper.GetNumberOfBolts();
            }
            set
            {
                // Zero and negative counts are rejected with the same message.
                if (value <= 0)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeZero);
                    return;
                }

                // int.MaxValue is rejected with the empty-value message rather than stored as a
                // count.
                if (value == int.MaxValue)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                Wrapper.SetNumberOfBolts(value);
            }
        }

        /// <summary>
        /// BoltType, CorrosionProtection, Diameter, Length and Plate all read and write through the
        /// object this getter returns. Each access fetches it from the wrapper again.
        /// </summary>
        [Browsable(false)]
        public structure.BoltTechnicalSpecification TechnicalSpecification
        {
            get
            {
                return Wrapper.GetTechnicalSpecification();
            }
            set
            {
                Wrapper.SetTechnicalSpecification(value);
                
            }
        }

        [PropertyOrder(PropertySortOrder.eBoltType)]
        [TypeConverter(typeof(BoltTypeConverter))]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayBoltType")]
        public int BoltType
        {
            get
            {
                return TechnicalSpecification.GetBoltType();
            }
            set
            {
                TechnicalSpecification.SetBoltType(value);
            }
        }

        [PropertyOrder(PropertySortOrder.eCorrosionProtectionType)]
        [TypeConverter(typeof(CorrosionProtectionTypeConverter))]
        [PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eAdditional)]
        [PropertyDisplayName("strDisplayCorrosionProtectionType")]
        public int CorrosionProtection
        {
            get
            {
                return TechnicalSpecification.GetCorrosionProtection();
            }
            set
            {
                TechnicalSpecification.SetCorrosionProtection(value);
            }
        }

        [PropertyOrder(PropertySortOrder.eDrillingDirection)]
        [TypeConverter(typeof(DrillingDirectionTypeConverter))]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayDrillingDirection")]
        public int DrillingDirection
        {
            get
            {
                // Stored on the group itself, not on the specification. FromChainage reads this
                // value to choose which end of the span to report.
                return Wrapper.GetDrillingDirection();
            }
            set
            {
                Wrapper.SetDrillingDirection(value);
            }
        }

        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eDiameter)]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayBoltDiameter")]
        public double Diameter
        {
            get
            {
                return TechnicalSpecification.GetDiameter();
            }
            set
            {
                // Zero and negative diameters are rejected before anything is written.
                if (value <= 0)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeZero);
                    return;
                }

                if (value == double.MaxValue)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                // The old diameter is saved first. The validator reads the new value from the
                // wrapper, so it must be stored before the check and restored if the check fails.
                // For example, with 32 stored and 45 entered, 45 is written, and if the process
                // code is then invalid, 32 is written back.
                double tmpVal = TechnicalSpecification.GetDiameter();
                TechnicalSpecification.SetDiameter(value);
                // The check uses the reference line from the shared global data together with the
                // base wrapper, so its result depends on the currently selected reference line as
                // well as on the diameter.
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, this.BaseWrapper))
                {
                    RockSupportMessageBox.Show(Resource.strErrInvalidProcessCodeparameter);
                    TechnicalSpecification.SetDiameter(tmpVal);
                }
            }
        }

        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eBoltLength)]
        [PropertyCategory("", "strCategoryProcescode", CategorySortOrder.eProcesscode)]
        [PropertyDisplayName("strDisplayBoltLength")]
        public double Length
        {
            get
            {
                return TechnicalSpecification.GetLength();
            }
            set
            {
                if (value <= 0)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeZero);
                    return;
                }

                if (value == double.MaxValue)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                // Same store, check and restore order as Diameter. A length that makes the process
                // code invalid is replaced again by the saved length.
                double tmpVal = TechnicalSpecification.GetLength();
                TechnicalSpecification.SetLength(value);
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, this.BaseWrapper))
                {
                    RockSupportMessageBox.Show(Resource.strErrInvalidProcessCodeparameter);
                    TechnicalSpecification.SetLength(tmpVal);
                }
            }
        }

        [Browsable(false)]
        public override int ConstructionLocation
        {
            get
            {
                // Converts between int and the structure enum in both directions. A cast to an
                // enum does not check that the int names a defined member.
                return (int)this.BaseWrapper.GetConstructionLocation();
            }
            set
            {
                this.BaseWrapper.SetConstructionLocation((structure.ConstructionLocation)value);
            }
        }

        [Browsable(false)]
        public int Plate
        {
            get
            {
                return TechnicalSpecification.GetPlate();
            }
            set
            {
                TechnicalSpecification.SetPlate(value);
            }
        }

        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eFromChainage)]
        [PropertyCategory("", "strCategorySurvey", CategorySortOrder.eSurvey)]
        [PropertyDisplayName("strDisplayFromChainage")]
        public override double FromChainage
        {
            get
            {
                // When the drilling direction is 2, the other end is reported. For example, with
                // from 100 and to 120, the row shows 120.
                if (this.DrillingDirection != 2)
                {
                    return this.BaseWrapper.GetFromChainage();
                }
                else
                {
                    return this.BaseWrapper.GetToChainage();
                }
            }
            set
            {
                // double.MaxValue is rejected with the empty-value message before the range checks
                // run.
                if (value == double.MaxValue)
                {
                    RockSupportMessageBox.Show(Resource.strErrValueCanNotBeEmtpy);
                    return;
                }

                // The value must lie within the global chainage range, both ends included. For
                // example, with a global range of 0 to 500, an entry of 600 fails the upper-bound
                // check and its message shows 500.
                if (value < m_globalData.FromChainage)
                {
                    RockSupportMessageBox.Show(string.Format(Resource.strErrFromChainageLessThanMin, m_globalData.FromChainage));
                    return;
                }

                if (value > m_globalData.ToChainage)
                {
                    RockSupportMessageBox.Show(string.Format(Resource.strErrFromChainageMoreThanMax, m_globalData.ToChainage));
                    return;
                }

                // Always writes the wrapper's from-chainage, whatever the drilling direction.
                this.BaseWrapper.SetFromChainage(value);
            }
        }

        [Browsable(false)]
        public override double ToChainage
        {
            // Hidden from the grid. It reads and writes the wrapper's to-chainage directly, with
            // none of the range checks FromChainage uses.
            get
            {
                return this.BaseWrapper.GetToChainage();
            }
            set
            {
                this.BaseWrapper.SetToChainage(value);
            }
        }
        /// <summary>
        /// Creates a new native bolt group and sets the support type label from resources.
        /// </summary>
        public RockSpilingBoltGroup()
        {
            Wrapper = new structure.RockSupportBoltGroup();
            SupportType = Resource.strTypeSpilingBolts;
        }

        /// <summary>
        /// Wraps the given native group as it is, with no check, and sets the same type label as
        /// the default constructor.
        /// </summary>
        public RockSpilingBoltGroup(structure.RockSupportBoltGroup bolt)
        {
            Wrapper = bolt;
            SupportType = Resource.strTypeSpilingBolts;
        }

        /// <summary>
        /// Puts a fixed type label and a tab before the base class text.
        /// </summary>
        public override string ToString()
        {
            string result = "RockSpilingBoltGroup" + ":\t" + base.ToString();
            return result;
        }


    }
}
