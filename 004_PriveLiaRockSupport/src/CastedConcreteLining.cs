/*
 * Adapts a cast concrete lining record to a property grid by exposing the values of a wrapped
 * lining object as typed, attributed properties. Each getter reads from the wrapper and each
 * setter writes to it. Several setters first reject negative values, or a zero thickness, by
 * showing a message and leaving the stored value unchanged. Attributes on each property set its
 * grid category, order, display text key and converter. Both constructors fill the shared wrapper
 * slot before setting the support type.
 */
using System;



namespace PriveLia.RockSupport
{
  /// <summary>
  /// Provides CastedConcreteLining items.
  /// </summary>
  public class CastedConcreteLining : Support
  {
    /// <summary>
    /// The wrapped CastedConcreteLining object.
    /// </summary>
        [System.ComponentModel.Browsable(false)]
    public structure.BaseCastedConcreteLining Wrapper
    {
      // The cast assumes the shared m_wrapper slot holds a BaseCastedConcreteLining; any other
      // type there throws InvalidCastException on the first read.
      get { return (structure.BaseCastedConcreteLining)m_wrapper; }
      // The value is stored without a type check, so a wrongly typed object is only noticed at the
      // next get.
      set { m_wrapper = value; }
    }

    #region Design-time properties

    /// <summary>
    /// Gets or sets date time.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override DateTime DateTime
    {
      // This property is hidden from the grid and shares one stored value with StartDateTime, so
      // writing either one changes both.
      get { return Wrapper.GetDateTime(); }
      set { Wrapper.SetDateTime(value); }
    }
    /// <summary>
    /// Gets or sets date time.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eDateTime)]
    [PropertyCategory("", "strCategorySurvey",
      CategorySortOrder.eSurvey)]
    [PropertyDisplayName("strDisplayStartDateTime")]
    [System.ComponentModel.TypeConverter(typeof(DefaultDateConverter))]
    public DateTime StartDateTime
    {
      // This is the visible alias of DateTime, shown under the survey category with the start date
      // label.
      get { return Wrapper.GetDateTime(); }
      set { Wrapper.SetDateTime(value); }
    }

    /// <summary>
    /// Gets or sets ConcreteGrade.
    /// </summary>
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayConcreteGrade")]
    [System.ComponentModel.TypeConverter(typeof(ConcreteGradeConverter))]
    public int ConcreteGrade
    {
      // The value passes straight through with no range check; ConcreteGradeConverter only
      // controls how the integer is shown and entered.
      get { return Wrapper.GetConcreteGrade(); }
      set { Wrapper.SetConcreteGrade(value); }
    }
    /// <summary>
    /// Gets or sets DrainageClothType.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eDrainageClothType)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayDrainageClothType")]
    [System.ComponentModel.TypeConverter(typeof(DrainageClothTypeConverter))]
    public int DrainageClothType
    {
      get { return Wrapper.GetDrainageClothType(); }
      set { Wrapper.SetDrainageClothType(value); }
    }
    /// <summary>
    /// Gets or sets DurabilityClass.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eDurabilityClass)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayDurabilityClass")]
    [System.ComponentModel.TypeConverter(typeof(DurabilityClassConverter))]
    public int DurabilityClass
    {
      get { return Wrapper.GetDurabilityClass(); }
      set { Wrapper.SetDurabilityClass(value); }
    }
    /// <summary>
    /// Gets or sets ExposureClass.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eExposureClass)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayExposureClass")]
    [System.ComponentModel.TypeConverter(typeof(ExposureClassConverter))]
    public int ExposureClass
    {
      get { return Wrapper.GetExposureClass(); }
      set { Wrapper.SetExposureClass(value); }
    }
    /// <summary>
    /// Gets or sets ReinforcementCenterDistance.
    /// </summary>
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayReinforcementCenterDistance")]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.TypeConverter(typeof(DefaultDoubleConverter))]
    public double ReinforcementCenterDistance
    {
      // Browsable(false) keeps this out of the grid even though it has a category and display
      // name, so it can only be set from code.
      get { return Wrapper.GetReinforcementCenterDistance(); }
      set
      {
        // Only negatives are refused, so 0.0 is stored; a rejected value leaves the old one in
        // place and only shows the message.
        if (value < 0.0)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeNegative);
          return;
        }
        Wrapper.SetReinforcementCenterDistance(value);
      }
    }
    /// <summary>
    /// Gets or sets ReinforcementDiameter.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eReinforcementDiameter)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayReinforcementDiameter")]
    [System.ComponentModel.TypeConverter(typeof(DefaultIntConverter))]
    public int ReinforcementDiameter
    {
      // The wrapper's value is cast to int for display, and the int from the grid is written back
      // through the same setter.
      get { return (int)Wrapper.GetReinforcementDiameter(); }
      set
      {
        // The int is promoted to double for this test: -1 shows the message and is dropped, while
        // 0 is kept.
        if (value < 0.0)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeNegative);
          return;
        }
        Wrapper.SetReinforcementDiameter(value);
      }
    }
    /// <summary>
    /// Gets or sets ReinforcementSteelQuality.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eReinforcementSteelQuality)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayReinforcementSteelQuality")]
    [System.ComponentModel.TypeConverter(typeof(ReinforcementSteelQualityConverter))]
    public int ReinforcementSteelQuality
    {
      get { return Wrapper.GetReinforcementSteelQuality(); }
      set { Wrapper.SetReinforcementSteelQuality(value); }
    }
    /// <summary>
    /// Gets or sets RockFaceRebarCove.
    /// </summary>
    [PropertyOrder(PropertySortOrder.RockFaceRebarCove)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayRockFaceRebarCove")]
    [System.ComponentModel.TypeConverter(typeof(DefaultIntConverter))]
    public int RockFaceRebarCove
    {
      // The property name differs from the wrapper methods it calls, RockFaceRebarCover; renaming
      // the property changes what the grid binds to, not what is stored.
      get { return (int)Wrapper.GetRockFaceRebarCover(); }
      set
      {
        if (value < 0.0)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeNegative);
          return;
        }
        Wrapper.SetRockFaceRebarCover(value);
      }
    }
    /// <summary>
    /// Gets or sets SupervisionClass.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eSupervisonClass)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplaySupervisionClass")]
    [System.ComponentModel.TypeConverter(typeof(SupervisionClassConverter))]
    public int SupervisionClass
    {
      get { return Wrapper.GetSupervisionClass(); }
      set { Wrapper.SetSupervisionClass(value); }
    }
    /// <summary>
    /// Gets or sets Thickness.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eConcreteThickness)]
    [PropertyCategory("", "strCategorySurvey",
      CategorySortOrder.eSurvey)]
    [PropertyDisplayName("strDisplayThickness")]
    [System.ComponentModel.TypeConverter(typeof(DefaultIntConverter))]
    public int Thickness
    {
      get { return (int)Wrapper.GetThickness(); }
      set 
      { 
        // Zero is refused here as well as negatives, and both get the same message; for example,
        // entering 0 keeps the previous thickness.
        if(value <= 0.0)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeNegative);
          return;
        }
        Wrapper.SetThickness(value); 
      }
    }
    /// <summary>
    /// Gets or sets WaterproofMembrane.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eWaterproofMembrane)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strWaterproofMembrane")]
    [System.ComponentModel.TypeConverter(typeof(YesNoTypeConverter))]
    public int WaterproofMembrane
    {
      get 
      {
        // The wrapper's flag is turned into 0 or 1 because YesNoTypeConverter works on an integer
        // property.
        if (!Wrapper.HasWaterproofMembrane())
          return 0;
        return 1;
      }
      set 
      { 
        // Only 1 maps to true; 0, 2 or -1 all clear the membrane flag.
        Wrapper.SetHasWaterproofMembrane(((value == 1) ? 1 : 0) != 0); 
      }
    }
    /// <summary>
    /// Gets or sets WaterproofMembraneThickness.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eWaterproofMembraneThickness)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strWaterproofMembraneThickness")]
    [System.ComponentModel.TypeConverter(typeof(DefaultIntConverter))]
    public int WaterproofMembraneThickness
    {
      // The thickness is stored independently of the membrane flag, so it can hold a value while
      // the flag is 0.
      get { return (int)Wrapper.GetWaterproofMembraneThickness(); }
      set 
      { 
        if(value < 0.0)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeNegative);
          return;
        }
        Wrapper.SetWaterproofMembraneThickness(value); 
      }
    }

    /// <summary>
    /// Gets or sets the process code denoting this CastedConcreteLining.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eProcessCode)]
    [PropertyCategory("", "strCategoryProcescode",
      CategorySortOrder.eProcesscode)]
    [PropertyDisplayName("strDisplayProcessCode")]
    public override string ProcessCode
    {
      // Process code goes through BaseWrapper, not the typed Wrapper, and this override only adds
      // grid attributes.
      get { return BaseWrapper.GetProcessCode(); }
      set { BaseWrapper.SetProcessCode(value); }
    }
    /// <summary>
    /// Gets or sets end date time.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eEndDateTime)]
    [PropertyCategory("", "strCategorySurvey",
      CategorySortOrder.eSurvey)]
    [PropertyDisplayName("strDisplayEndDateTime")]
    [System.ComponentModel.TypeConverter(typeof(DefaultDateConverter))]
    public virtual DateTime EndDateTime
    {
      // No ordering check against the start date is made here, so an end earlier than the start is
      // accepted.
      get { return Wrapper.GetEndDateTime(); }
      set { Wrapper.SetEndDateTime(value); }
    }

    #endregion
    #region Constructors

    /// <summary>
    /// Initialise Wrapper to an empty object.
    /// </summary>
    public CastedConcreteLining()
    {
      // A fresh wrapped object is created before SupportType is set, so every property getter has
      // an object to read from.
      Wrapper = new structure.BaseCastedConcreteLining();
      SupportType = RockSupport.Properties.Resource.strTypeCastedConcreteLinings;
    }
    /// <summary>
    /// Initialise Wrapper to given wrapped object.
    /// </summary>
    public CastedConcreteLining(structure.BaseCastedConcreteLining src)
    {
      // src is stored as given; a null src makes every later property access throw
      // NullReferenceException.
      Wrapper = src;
      SupportType = RockSupport.Properties.Resource.strTypeCastedConcreteLinings;
    }
    #endregion
    /// <summary>
    /// Gets string representation of this CastedConcreteLining.
    /// </summary>
    /// <returns>string representation of this CastedConcreteLining.</returns>
    public override string ToString()
    {
     // The type name and a tab are put in front of the base text, so lists can tell linings apart
     // from other supports.
     return "CastedConcreteLining" + ":\t" + base.ToString();
    }
   
  } //end class CastedConcreteLining
} // end namespace
