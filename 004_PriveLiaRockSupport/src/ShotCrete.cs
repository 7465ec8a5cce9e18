/*
 * Presents a shotcrete support to the property grid. Each property forwards to the BaseShotCrete
 * held in the inherited m_wrapper, and its attributes set the grid order, category, localized name
 * and value converter. Setters guard input in two ways: plain numeric fields refuse bad values
 * with a message before anything is stored, while fields tied to the process code write the new
 * value first, ask RockSupportValidator.IsValidProcessCode about the current reference line, and
 * put the saved value back if the check fails. Switching fiber reinforcement also resets fiber
 * quantity and type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
	public class ShotCrete : Support
	{
		/// <summary>
		/// The wrapper object containing all custom parts
		/// </summary>
		[Browsable(false)]
		public new structure.BaseShotCrete Wrapper
		{
			// The cast assumes m_wrapper holds a BaseShotCrete; any other type makes this getter
			// throw InvalidCastException.
			get { return (structure.BaseShotCrete)m_wrapper; }
			set { m_wrapper = value; }
		}						

        /// <summary>
        /// Returns or sets the AdditiveCompoundQuantity
        /// </summary>
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eAdditiveCompoundQuantity),
        PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
        PropertyDisplayName(PropertyLocalizeStrings.strDisplayAdditiveCompoundQuantity)]
        public double AdditiveCompoundQuantity
        {
            get{ return Wrapper.GetAdditiveCompoundQuantity(); }
            set
            {
                // Negative values are refused with a message and the stored value stays; zero is
                // accepted, e.g. -0.5 is rejected but 0 is stored.
                if(value < 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeNegative);
                    return;
                }
                Wrapper.SetAdditiveCompoundQuantity(value);
            }
        }
		/// <summary>
		/// Returns or sets the AdditiveCompoundType
		/// </summary>
        [PropertyOrder(PropertySortOrder.eAdditiveCompoundType)]
		[TypeConverter(typeof(AdditiveCompoundTypeConverter))]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayAdditiveCompoundType)]
		public int AdditiveCompoundType
		{
			// No range check here; the converter supplies the choices shown in the grid.
			get{ return Wrapper.GetAdditiveCompoundType(); }
			set
			{
				Wrapper.SetAdditiveCompoundType(value); 
			}        
		}        
		/// <summary>
		/// Returns or sets the ConcreteGrade
		/// </summary>
        [PropertyOrder(PropertySortOrder.eConcreteGrade)]
		[TypeConverter(typeof(ConcreteGradeConverter))]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryProcescode, CategorySortOrder.eProcesscode),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayConcreteGrade)]
		public int ConcreteGrade
		{
			get
			{
                int tmp = Wrapper.GetConcreteGrade();
                return tmp;
			}
            set
            {
                // The old grade is kept because the validator inspects the wrapper after the
                // change, so the new value must be stored before it can be judged and then undone
                // on failure.
                int tmp = Wrapper.GetConcreteGrade();
                Wrapper.SetConcreteGrade(value);
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, BaseWrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCodeparameter);
                    Wrapper.SetConcreteGrade(tmp);
                }
            }
        }
		/// <summary>
		/// Returns or sets the DurabilityClass
		/// </summary>
        [PropertyOrder(PropertySortOrder.eDurabilityClass)]
		[TypeConverter(typeof(DurabilityClassConverter))]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryProcescode, CategorySortOrder.eProcesscode),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayDurabilityClass)]
		public int DurabilityClass
		{
			get{ return Wrapper.GetDurabilityClass(); }
            set
            {
                // Same write, validate and restore sequence as ConcreteGrade.
                int tmp = Wrapper.GetDurabilityClass();
                Wrapper.SetDurabilityClass(value);
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, BaseWrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCodeparameter);
                    Wrapper.SetDurabilityClass(tmp);
                }
            }
		}
		/// <summary>
		/// Returns or sets the EnergyAbsorptionClass
		/// </summary>
        [PropertyOrder(PropertySortOrder.eEnergyAbsorbationClass)]
		[TypeConverter(typeof(EnergyAbsorptionClassConverter))]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryProcescode, CategorySortOrder.eProcesscode),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayEnergyAbsorptionClass)]
		public int EnergyAbsorptionClass
		{
			get{ return Wrapper.GetEnergyAbsorptionClass(); }
            set
            {
                // Same write, validate and restore sequence; a rejected class leaves the previous
                // one in place.
                int tmp = Wrapper.GetEnergyAbsorptionClass();
                Wrapper.SetEnergyAbsorptionClass(value);
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, BaseWrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCodeparameter);
                    Wrapper.SetEnergyAbsorptionClass(tmp);
                }
            }        
		}
		/// <summary>
		/// Returns or sets the HasFiberReinforcement
		/// </summary>
		[TypeConverter(typeof(YesNoTypeConverter))]
		[RefreshProperties(RefreshProperties.All)]
        [PropertyOrder(PropertySortOrder.eFiberEnabled)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayHasFiber)]
		public int HasFiberReinforcement
		{
			// The wrapper keeps a bool, and the grid sees 0 for no and 1 for yes through the
			// yes/no converter. RefreshProperties.All makes the grid reread every property after a
			// set, so the fiber values reset below appear at once.
			get
			{
                // Convert from bool to int
                if (!Wrapper.HasFiberReinforcement())
                {
                    return 0;
                }
                return 1;
			}
			set
			{				
				// Convert from int to bool
                bool tmp = Wrapper.HasFiberReinforcement();
				// Only 1 means yes; any other number, e.g. 2, turns fiber reinforcement off.
				Wrapper.SetHasFiberReinforcement(value == 1 ? true : false);
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, BaseWrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCodeparameter);
                    Wrapper.SetHasFiberReinforcement(tmp);
                }
                else
                {
                    // After an accepted change both fiber fields are reset, whether fiber was
                    // switched on or off. Quantity becomes double.MaxValue, the value the Quantity
                    // setter treats as empty, and type goes to 0. Setting it through the
                    // FiberQuantity setter works because MaxValue passes that setter's negative
                    // check.
                    FiberQuantity = double.MaxValue;
                    FiberType = 0;
                }
			}   
		}
		/// <summary>
		/// Returns or sets the FiberQuantity
		/// </summary>
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eFiberQuantity)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayFiberQuantity)]
		public double FiberQuantity
		{
			get{ return Wrapper.GetFiberQuantity(); }
            set
            {
                // Negative fiber quantities are refused; zero and double.MaxValue are stored.
                if (value < 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeNegative);
                    return;
                }
                Wrapper.SetFiberQuantity(value);
            }
		}
		/// <summary>
		/// Returns or sets the FiberType
		/// </summary>
        [PropertyOrder(PropertySortOrder.eFiberType)]
		[TypeConverter(typeof(FiberReinforcementTypeConverter))]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayFiberType)]
		public int FiberType
		{
			get{ return Wrapper.GetFiberType();}
			set
			{
				// Stored without any check.
				Wrapper.SetFiberType(value);
			}       
		}
		/// <summary>
		/// Returns or sets the LostAdhesitivity
		/// </summary>
		[TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eLostAdhesitivity)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayLostAdhesitivity)]
		public double LostAdhesitivity
		{
			get{ return Wrapper.GetLostAdhesitivity(); }
            set
            {
                // Negative values are refused; zero is stored.
                if (value < 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeNegative);
                    return;
                }
                Wrapper.SetLostAdhesitivity(value);
            }
		}
		/// <summary>
		/// Returns or sets the OrderedThickness
		/// </summary>
		[TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eOrderedThickness)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayOrderedThickness)]
		public double OrderedThickness
		{
			get{ return Wrapper.GetOrderedThickness(); }
            set
            {
                // Negative thickness is refused; zero is stored.
                if (value < 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeNegative);
                    return;
                }
                Wrapper.SetOrderedThickness(value);
            }
		}
		/// <summary>
		/// Returns or sets the Quantity
		/// </summary>
		[TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eQuantityM3)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategorySurvey, CategorySortOrder.eSurvey),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayQuantity)]
		public double Quantity
		{
			get{ return Wrapper.GetQuantity(); }
            set
            {
                // Anything below 0.00001 is refused as zero. So 0, negatives and tiny values such
                // as 0.000005 are rejected, while 0.00001 is stored.
                if (value < 0.00001)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeZero);
                    return;
                }
                // double.MaxValue is refused as an empty entry.
                if (value == double.MaxValue)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeEmtpy);
                    return;
                }
                Wrapper.SetQuantity(value);
            }        
		}
		/// <summary>
		/// Returns or sets the RoughnessFactor
		/// </summary>
		[TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eRoughnessFactor)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayRoughnessFactor)]
		public double RoughnessFactor
		{
			get{ return Wrapper.GetRoughnessFactor(); }
            set
            {
                // Negative factors are refused; zero is stored.
                if (value < 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeNegative);
                    return;
                }
                Wrapper.SetRoughnessFactor(value);
            }        
		}
		/// <summary>
		/// Constructor of Shotcrete
		/// </summary>
		public ShotCrete() : base()
		{
			// A newly created support is backed by a fresh, default BaseShotCrete, and SupportType
			// takes the localized shotcrete type name.
			Wrapper = new structure.BaseShotCrete();

			SupportType = Properties.Resource.strTypeShotCretes;
		}
		/// <summary>
		/// Constructor of Shotcrete
		/// </summary>
		/// <param name="src"></param>
		public ShotCrete(structure.BaseShotCrete src) : base()
		{
			// Wraps an existing BaseShotCrete so its values can be shown and edited in the grid.
			Wrapper = src;

			SupportType = Properties.Resource.strTypeShotCretes;
		}
		
		public override string ToString()
		{
			// Prefixes the base text with the type name and a tab.
			return ("ShotCrete" + ":\t" + base.ToString());
		}
		
	}
}
