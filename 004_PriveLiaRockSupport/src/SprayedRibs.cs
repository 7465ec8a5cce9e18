/*
 * Presents a sprayed-rib support to the property grid. Most properties forward to the
 * BaseSprayedRibs held in the inherited m_wrapper, while bolt type, length and corrosion
 * protection go to the bolt technical specification the wrapper returns. Sector boundaries and the
 * specification itself stay hidden from the grid. Setters either refuse bad numbers with a message
 * before storing, or store first, validate the wrapper against the current reference line and
 * restore the saved value when validation fails. Bolt-related fields use IsValidProcessCodeBolts,
 * and the other process codes use IsValidProcessCode. Several fields are passed through with no
 * check at all.
 */
using System.ComponentModel;

namespace PriveLia.RockSupport
{
	public class SprayedRibs : Support
	{
		/// <summary>
		/// The wrapper object containing all custom parts
		/// </summary>
		[Browsable(false)]
		public new structure.BaseSprayedRibs Wrapper
		{
			// Casting m_wrapper to BaseSprayedRibs throws InvalidCastException if a different
			// wrapper type was stored.
			get { return (structure.BaseSprayedRibs)m_wrapper; }
			set { m_wrapper = value; }
		}
		/// <summary>
		/// Technical specification object from the wrapper
		/// </summary>
		[Browsable(false)]
		public structure.BoltTechnicalSpecification TechnicalSpecification
		{
			// Each access asks the wrapper again, and BoltType, BoltLength and CorrosionProtection
			// read and write through the object returned here.
			get { return Wrapper.GetTechnicalSpecification(); }
			set { Wrapper.SetTechnicalSpecification(value); }
		}
		/// <summary>
		/// Gets or sets the left boundary left of the top of the tunnel
		/// </summary>
		[Browsable(false)]
		public override int LeftSectorBoundary
		{
			// Overrides the base boundary so it reads and writes the wrapper's value; it is not
			// shown in the grid.
			get{ return Wrapper.GetLeftSectorBoundary(); }
			set{ Wrapper.SetLeftSectorBoundary(value); }
		}
		/// <summary>
		/// Gets or sets the right boundary right of the top of the tunnel
		/// </summary>
		[Browsable(false)]
		public override int RightSectorBoundary
		{
			// Same as the left boundary: it is forwarded to the wrapper and hidden from the grid.
			get{ return Wrapper.GetRightSectorBoundary(); }
			set{ Wrapper.SetRightSectorBoundary(value); }
		}
		/// <summary>
		/// Returns or sets the NumberofSprayedRibs
		/// </summary>
		[TypeConverter(typeof(DefaultIntConverter))]
        [PropertyOrder(PropertySortOrder.eNumberOfRibs)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategorySurvey, CategorySortOrder.eSurvey),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayNumberOfSprayedRibs)]
		public int NumberOfSprayedRibs
		{
			get{ return Wrapper.GetNumberOfSprayedRibs(); }
            set
            {                
                // At least one rib is required. 0 and negatives are refused with the zero message,
                // and nothing is stored.
                if (value <= 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeZero);
                    return;
                }
                // int.MaxValue is refused as an empty entry.
                if (value == int.MaxValue)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeEmtpy);
                    return;
                }
                Wrapper.SetNumberOfSprayedRibs(value);
            }
		}
		/// <summary>
		/// Returns or sets the Processcode
		/// </summary>
        [PropertyOrder(PropertySortOrder.eProcessCode)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryProcescode, CategorySortOrder.eProcesscode),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayProcessCodeSprayedRibs)]
		public override string ProcessCode
		{
			get
			{ 
				return Wrapper.GetProcessCode(); 
			}
            set
            {
                // The old code is kept so it can be put back. The validator checks the wrapper as
                // it stands after the write, so the new code must be stored before it can be
                // judged.
                string tmp = Wrapper.GetProcessCode();
                Wrapper.SetProcessCode(value);
                // This check is made with Wrapper itself, and a failure shows the
                // invalid-process-code message and restores the saved code.
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCode);
                    Wrapper.SetProcessCode(tmp);
                }
            }
		}
		/// <summary>
		/// Returns or sets the Processcode ProcessCodeReinforcement
		/// </summary>
        [PropertyOrder(PropertySortOrder.eProcessCodeReinforcement)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryProcescode, CategorySortOrder.eProcesscode),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayProcessCodeReinforcement)]
		public string ProcessCodeReinforcement
		{
			get
			{ 
                return Wrapper.GetProcessCodeReinforcement();
            }
            set
            {
                // Same store, validate and restore sequence as ProcessCode, with the same general
                // process-code check.
                string tmp = Wrapper.GetProcessCodeReinforcement();
                Wrapper.SetProcessCodeReinforcement(value);
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCode);
                    Wrapper.SetProcessCodeReinforcement(tmp);
                }
            }
		}
		/// <summary>
		/// Returns or sets the Processcode ProcessCodeBolts
		/// </summary>
        [PropertyOrder(PropertySortOrder.eProcessCodeBolts)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryProcescode, CategorySortOrder.eProcesscode),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayProcessCodeBolts)]
		public string ProcessCodeBolts
		{
			get
			{
                return Wrapper.GetProcessCodeBolts();
            }
            set
            {
                // Bolt codes are checked by the bolt-specific validator instead of the general
                // one.
                string tmp = Wrapper.GetProcessCodeBolts();
                Wrapper.SetProcessCodeBolts(value);
                if (!structure.RockSupportValidator.IsValidProcessCodeBolts(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCode);
                    Wrapper.SetProcessCodeBolts(tmp);
                }
            }
		}
		/// <summary>
		/// Returns or sets the BoltType
		/// </summary>
        [PropertyOrder(PropertySortOrder.eBoltType)]
		[TypeConverter(typeof(BoltTypeConverter))]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryProcescode, CategorySortOrder.eProcesscode),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayBoltType)]
		public int BoltType
		{
			get{ return TechnicalSpecification.GetBoltType(); }
            set
            {
                // The bolt type lives on the technical specification but is validated through the
                // wrapper by the bolt validator; a rejected type is put back on the specification.
                int tmp = TechnicalSpecification.GetBoltType();
                TechnicalSpecification.SetBoltType(value); 
                if (!structure.RockSupportValidator.IsValidProcessCodeBolts(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCode);
                    TechnicalSpecification.SetBoltType(tmp);
                }
            }
		}
		/// <summary>
		/// Returns or sets the BoltLength
		/// </summary>
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eBoltLength)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryProcescode, CategorySortOrder.eProcesscode),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayBoltLength)]
		public double BoltLength
		{
			get
			{ 
				return TechnicalSpecification.GetLength(); 
			}
			set
			{
                // Zero or negative lengths are refused before anything is written, so no rollback
                // is needed. For example, 0 leaves the length as it was, while 2.5 is stored and
                // then kept or restored depending on the bolt check.
                if (value <= 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeZero);
                    return;
                }
                // The previous length is saved only once the value has passed the range test,
                // ready to be restored if the bolt check fails.
                double tmp = TechnicalSpecification.GetLength();
                TechnicalSpecification.SetLength(value); 
                if (!structure.RockSupportValidator.IsValidProcessCodeBolts(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCode);
                    TechnicalSpecification.SetLength(tmp);
                }
			}
		}
		/// <summary>
		/// Returns or sets the Processcode ProcessCodeConcrete
		/// </summary>
        [PropertyOrder(PropertySortOrder.eProcessCodeConcrete)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryProcescode, CategorySortOrder.eProcesscode),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayProcessCodeConcrete)]
		public string ProcessCodeConcrete
		{
			get
			{ 
				return Wrapper.GetProcessCodeConcrete(); 
			}
            set
            {
                // The concrete code follows the general process-code check, with rollback on
                // failure.
                string tmp = Wrapper.GetProcessCodeConcrete();
                Wrapper.SetProcessCodeConcrete(value);
                if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine, Wrapper))
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrInvalidProcessCode);
                    Wrapper.SetProcessCodeConcrete(tmp);
                }
            }
		}
		/// <summary>
		/// Returns or sets the QuantityM3
		/// </summary>
		[TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eQuantityM3)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayQuantity)]
		public double QuantityM3
		{
			// Shown in the Additional category with the same display name and order key as the
			// shotcrete Quantity. The value goes to the wrapper without range checks, so the zero
			// and empty rules used for shotcrete do not apply here.
			get{ return Wrapper.GetQuantity(); }
            set
            {
                Wrapper.SetQuantity(value);
            }        
		}
		/// <summary>
		/// Returns or sets the NumberOfBars1
		/// </summary>
		[TypeConverter(typeof(DefaultIntConverter))]
        [PropertyOrder(PropertySortOrder.eNumberOfBars1)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayNumberOfRebarsLayer1)]
		public int NumberOfRebarsLayer1
		{
			get{ return Wrapper.GetNumberOfRebarsLayer1(); }
            set
            {
                // Negative counts are refused; zero is allowed, e.g. a layer with no rebars.
                if (value < 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeNegative);
                    return;
                }
                Wrapper.SetNumberOfRebarsLayer1(value);
            }
        }
		/// <summary>
		/// Returns or sets the NumberOfBars2
		/// </summary>
		[TypeConverter(typeof(DefaultIntConverter))]
        [PropertyOrder(PropertySortOrder.eNumberOfBars2)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayNumberOfRebarsLayer2)]
		public int NumberOfRebarsLayer2
		{
			get{ return Wrapper.GetNumberOfRebarsLayer2(); }
            set
            {
                // Same rule as layer 1: negatives are refused and zero is stored.
                if (value < 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeNegative);
                    return;
                }
                Wrapper.SetNumberOfRebarsLayer2(value);
            }
        }
		/// <summary>
		/// Returns or sets the RibWidth
		/// </summary>
		[TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eRibWidth)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayRibWidth)]
		public double RibWidth
		{
			get{ return Wrapper.GetRibWidth(); }
            set
            {
                // Negative widths are refused; zero is stored.
                if (value < 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeNegative);
                    return;
                }
                Wrapper.SetRibWidth(value);
            }
		}
		/// <summary>
		/// Returns or sets the Ribthickness
		/// </summary>
		[TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eRibThickness)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayRibThickness)]
		public double RibThickness
		{
			get{ return Wrapper.GetRibThickness(); }
            set
            {
                // Negative thickness is refused; zero is stored.
                if (value < 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeNegative);
                    return;
                }
                Wrapper.SetRibThickness(value);
            }        
		}
		/// <summary>
		/// Returns or sets the ExtraCosts
		/// </summary>
        [PropertyOrder(PropertySortOrder.eExtraCosts)]
		[TypeConverter(typeof(DefaultIntConverter))]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayExtraCosts)]
		public int ExtraCost
		{
			get{ return Wrapper.GetExtraCosts(); }
			// Extra costs go straight to the wrapper with no check, so negative numbers are stored
			// too.
			set{ Wrapper.SetExtraCosts(value); }        
		}
		/// <summary>
		/// Returns or sets the Reinforcement
		/// </summary>
        [TypeConverter(typeof(DefaultDoubleConverter))]
        [PropertyOrder(PropertySortOrder.eSprayedRibsReinforcement)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplaySprayedRibsReinforcement)]
		public double Reinforcement
		{
			get{ return Wrapper.GetReinforcement(); }
			// Stored without any check.
			set{ Wrapper.SetReinforcement(value); }
		}
		/// <summary>
		/// Returns or sets the NumberOfBoltsperRib
		/// </summary>
		[TypeConverter(typeof(DefaultIntConverter))]
        [PropertyOrder(PropertySortOrder.eNumberOfBolts)]
		[PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
		PropertyDisplayName(PropertyLocalizeStrings.strDisplayNumberOfBoltsPerRib)]
		public int NumberOfBoltsPerRib
		{
			get{ return Wrapper.GetNumberOfBolts(); }
            set
            {
                // Each rib needs at least one bolt; 0 and negatives are refused and the old count
                // remains.
                if (value <= 0)
                {
                    RockSupportMessageBox.Show(Properties.Resource.strErrValueCanNotBeZero);
                    return;
                }
                Wrapper.SetNumberOfBolts(value);
            }        
		}
        /// <summary>
        /// Returns or sets the CorrosionProtection
        /// </summary>
        [PropertyOrder(PropertySortOrder.eCorrosionProtectionType)]
        [TypeConverter(typeof(CorrosionProtectionTypeConverter))]
        [PropertyCategory("", PropertyLocalizeStrings.strCategoryAdditional, CategorySortOrder.eAdditional),
        PropertyDisplayName(PropertyLocalizeStrings.strDisplayCorrosionProtectionType)]
        public int CorrosionProtection
        {
            // Read and written on the technical specification, with no validation and no rollback.
            get { return TechnicalSpecification.GetCorrosionProtection(); }
            set { TechnicalSpecification.SetCorrosionProtection(value); }        
        }
		/// <summary>
		/// Constructor of SprayedRibs
		/// </summary>
		public SprayedRibs() : base()
		{
			// A new support starts with a fresh BaseSprayedRibs and the localized sprayed-ribs
			// type name.
			Wrapper = new structure.BaseSprayedRibs();

			SupportType = Properties.Resource.strTypeSprayedRibs;
		}
		/// <summary>
		/// Constructor of SprayedRibs
		/// </summary>
		/// <param name="src"></param>
		public SprayedRibs(structure.BaseSprayedRibs src) : base()
		{
			// Wraps an existing BaseSprayedRibs so it can be displayed and edited.
			Wrapper = src;

			SupportType = Properties.Resource.strTypeSprayedRibs;
		}
				
		public override string ToString()
		{
			// Prefixes the base text with the type name and a tab.
			return ("SprayedRibs" + ":\t" + base.ToString());
		}
	}
}
