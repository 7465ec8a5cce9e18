/*
 * Adapts an injection record to a property grid by exposing the values of a wrapped injection
 * object as typed, attributed properties. Setters whose change can move the injection's extent,
 * namely chainage, drilling direction and drill hole depth, follow one pattern. They write the new
 * value, check the resulting from and to chainages against the global range, and restore the old
 * value if either check fails. Process code related setters work the same way, using the structure
 * validator against the current reference line. Start and end dates are checked against each
 * other. The Clear methods reset optional values in the wrapper.
 */
using System;
using System.ComponentModel;
using nw = PriveLiaClassLibrary;

namespace PriveLia.RockSupport
{
  /// <summary>
  /// Provides Injection items.
  /// </summary>
  public class Injection : Support
  {
    /// <summary>
    /// The wrapped Injection object.
    /// </summary>
        [System.ComponentModel.Browsable(false)]
    public structure.BaseInjection Wrapper
    {
      // The cast assumes the shared m_wrapper slot holds a BaseInjection; any other type throws
      // InvalidCastException on the first read.
      get { return (structure.BaseInjection)m_wrapper; }
      set { m_wrapper = value; }
    }

    #region Design-time properties

    /// <summary>
    /// Gets or sets from chainage.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override double FromChainage
    {
      // This is hidden from the grid and writes straight through with no range check; edits made
      // through the grid go through Chainage, DrillingDirection or DrillHoleDepth instead, and
      // those are checked.
      get { return BaseWrapper.GetFromChainage(); }
      set
      {
        BaseWrapper.SetFromChainage(value);
      }
    }

    /// <summary>
    /// Gets or sets to chainage.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override double ToChainage
    {
      get { return BaseWrapper.GetToChainage(); }
      set
      {
        BaseWrapper.SetToChainage(value);
      }
    }
    /// <summary>
    /// Gets or sets chainage.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eFromChainage)]
    [PropertyCategory("", "strCategorySurvey",
      CategorySortOrder.eSurvey)]
    [PropertyDisplayName("strDisplayChainage")]
    [System.ComponentModel.TypeConverter(typeof(DefaultDoubleConverter))]
    public double Chainage
    {
      // Chainage is the grid's only editable position value; the from and to chainages are read
      // back from the wrapper after each change.
      get { return Wrapper.GetChainage(); }
      set
      {
        // The old value is saved first because validation needs the new value to be stored
        // already, and it is the only way back on failure.
        double oldChainage = Wrapper.GetChainage();
        Wrapper.SetChainage(value);
        // The || stops at the first failure, so when the from chainage is bad only its message
        // appears and the to chainage is not checked.
        if(!ValidateChainage(Wrapper.GetFromChainage()) 
          || !ValidateChainage(Wrapper.GetToChainage()))
        {
          // The rollback restores only chainage; ValidateChainage has already shown the reason to
          // the user.
          Wrapper.SetChainage(oldChainage);
        }
      }
    }
    /// <summary>
    /// Gets or sets drilling direction.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eDrillingDirection)]
    [PropertyCategory("", "strCategorySurvey",
      CategorySortOrder.eSurvey)]
    [PropertyDisplayName("strDisplayDrillingDirection")]
    [System.ComponentModel.TypeConverter(typeof(DrillingDirectionTypeConverter))]
    public int DrillingDirection
    {
      get { return Wrapper.GetDrillingDirection(); }
      set
      {
        // This uses the same write, validate, restore pattern as Chainage, because a new drilling
        // direction can move the from or to chainage out of range.
        int olDrillingDirection = Wrapper.GetDrillingDirection();
        Wrapper.SetDrillingDirection(value);
        if (!ValidateChainage(Wrapper.GetFromChainage())
          || !ValidateChainage(Wrapper.GetToChainage()))
        {
          Wrapper.SetDrillingDirection(olDrillingDirection);
        }
      }
    }
    /// <summary>
    /// Gets or sets date and time.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eDateTime)]
    [PropertyCategory("", "strCategorySurvey",
      CategorySortOrder.eSurvey)]
    [PropertyDisplayName("strDisplayStartDateTime")]
    [System.ComponentModel.TypeConverter(typeof(DefaultDateAndTimeConverter))]
    public override DateTime DateTime
    {
      get { return BaseWrapper.GetDateTime(); }
      set
      {
        // A start is refused only when an end exists and is earlier. With no end set, any start is
        // accepted.
        if (HasEndDateTime && (EndDateTime < value))
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrStartDateAfterEndDate);
          return;
        }
        BaseWrapper.SetDateTime(value);
      }
    }
    /// <summary>
    /// Gets or sets end date and time.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eEndDateTime)]
    [PropertyCategory("", "strCategorySurvey",
      CategorySortOrder.eSurvey)]
    [PropertyDisplayName("strDisplayEndDateTime")]
    [System.ComponentModel.TypeConverter(typeof(DefaultDateAndTimeConverter))]
    public DateTime EndDateTime
    {
      get { return Wrapper.GetEndDateTime(); }
      set
      {
        // Inside this property, DateTime refers to the start date property, so MinValue must be
        // written as System.DateTime.MinValue. An end equal to MinValue is always accepted.
        if( HasDateTime && value < DateTime
            && value != System.DateTime.MinValue)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrEndDateBeforeStartDate);
          return;
        }
        // For example, with a start at 10:00, an end at 09:00 is refused, while 11:00 or
        // DateTime.MinValue is stored.
        Wrapper.SetEndDateTime(value);
      }
    }
    /// <summary>
    /// Gets if end date isn't empty.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual bool HasEndDateTime
    {
      get { return Wrapper.HasEndDateTime(); }
    }
    /// <summary>
    /// Gets or sets InjectionType.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eInjectionType)]
    [PropertyCategory("", "strCategorySurvey",
      CategorySortOrder.eSurvey)]
    [PropertyDisplayName("strDisplayInjectionType")]
    [System.ComponentModel.TypeConverter(typeof(InjectionTypeConverter))]
    public int InjectionType
    {
      get { return Wrapper.GetInjectionType(); }
      set 
      {
        // The type is written before validation because IsValidProcessCode reads the whole wrapped
        // record, including the new type.
        int oldInjectionType = Wrapper.GetInjectionType();
        Wrapper.SetInjectionType(value);
        // Validation uses the reference line currently held in m_globalData; a type that is valid
        // on one line may be refused on another.
        if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine,
          BaseWrapper))
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrInvalidProcessCodeparameter);
          // On failure the message is shown first, then the old type is restored, so the record is
          // left as it was.
          Wrapper.SetInjectionType(oldInjectionType);
        }
      }
    }
    /// <summary>
    /// Gets or sets DryMass.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eQuantityOfDryMass)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayQuantityOfDryMass")]
    [System.ComponentModel.TypeConverter(typeof(DefaultDoubleConverter))]
    public double QuantityOfDryMass
    {
      get { return Wrapper.GetQuantityOfDryMass(); }
      set 
      { 
        // Zero is allowed and negatives are refused; use ClearQuantityOfDryMass to remove the
        // value entirely.
        if(value < 0.0)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeNegative);
          return;
        }
        Wrapper.SetQuantityOfDryMass(value); 
      }
    }
    /// <summary>
    /// Gets if Dry Mass isn't empty.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual bool HasQuantityOfDryMass
    {
      get { return Wrapper.HasQuantityOfDryMass(); }
    }
    /// <summary>
    /// Gets or sets PlannedPressure.
    /// </summary>
    [PropertyOrder(PropertySortOrder.ePlannedPressure)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayPlannedPressure")]
    [System.ComponentModel.TypeConverter(typeof(DefaultDoubleConverter))]
    public double PlannedPressure
    {
      get { return Wrapper.GetPlannedPressure(); }
      // No check is made here, so negative pressures are stored as entered.
      set { Wrapper.SetPlannedPressure(value); }
    }
    /// <summary>
    /// Gets if Planned Pressure isn't empty.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual bool HasPlannedPressure
    {
      get { return Wrapper.HasPlannedPressure(); }
    }
    /// <summary>
    /// Gets or sets PlannedWaterCement.
    /// </summary>
    [PropertyOrder(PropertySortOrder.ePlannedWaterCement)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayPlannedWaterCement")]
    [System.ComponentModel.TypeConverter(typeof(DefaultDoubleConverter))]
    public double PlannedWaterCement
    {
      get { return Wrapper.GetPlannedWaterCement(); }
      set 
      {
        if(value < 0.0)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeNegative);
          return;
        }
        Wrapper.SetPlannedWaterCement(value); 
      }
    }
    /// <summary>
    /// Gets if Planned Water Cement isn't empty.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual bool HasPlannedWaterCement
    {
      get { return Wrapper.HasPlannedWaterCement(); }
    }
    /// <summary>
    /// Gets or sets NumberOfDrillHoles.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eNumberOfDrillHoles)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayNumberOfDrillHoles")]
    [System.ComponentModel.TypeConverter(typeof(DefaultIntConverter))]
    public int NumberOfDrillHoles
    {
      get { return Wrapper.GetNumberOfDrillHoles(); }
      // The drill hole count is stored unchecked; zero and negative counts are accepted.
      set { Wrapper.SetNumberOfDrillHoles(value); }
    }
    /// <summary>
    /// Gets if Number Of Drill Holes isn't empty.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual bool HasNumberOfDrillHoles
    {
      get { return Wrapper.HasNumberOfDrillHoles(); }
    }
    /// <summary>
    /// Gets or sets DrillHoleDepth.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eDrillHoleDepth)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayDrillHoleDepth")]
    [System.ComponentModel.TypeConverter(typeof(DefaultDoubleConverter))]
    public double DrillHoleDepth
    {
      get { return Wrapper.GetDrillHoleDepth(); }
      set 
      { 
        // double.MaxValue is treated as the empty marker, the same one ValidateChainage rejects,
        // so it cannot be entered as a real depth.
        if(value == double.MaxValue)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
          return;
        }
        // Depth must be strictly positive. For example, 0 and -2.5 both show the zero message and
        // leave the depth unchanged.
        if(value <= 0)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeZero);
          return;
        }
        // Depth can change the extent, so it goes through the same write, validate, restore
        // pattern as Chainage.
        double oldDrillHoleDepth = Wrapper.GetDrillHoleDepth();
        Wrapper.SetDrillHoleDepth(value);
        if(!ValidateChainage(Wrapper.GetFromChainage())
          || !ValidateChainage(Wrapper.GetToChainage()))
        {
          Wrapper.SetDrillHoleDepth(oldDrillHoleDepth);
        }
      }
    }
    /// <summary>
    /// Gets or sets ProcessCode.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override string ProcessCode
    {
      // This override only hides the general process code from the grid; the injection specific
      // codes below are shown in its place.
      get{return base.ProcessCode;}
      set{base.ProcessCode = value;}
    }
    /// <summary>
    /// Gets or sets ConstructionLocation.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override int ConstructionLocation
    {
      // This override only hides the property from the grid and otherwise keeps the base
      // behaviour.
      get{return base.ConstructionLocation;}
      set{base.ConstructionLocation = value;}
    }
    /// <summary>
    /// Gets or sets ProcessCodeInjection.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eProcessCodeInjection)]
    [PropertyCategory("", "strCategoryProcescode",
      CategorySortOrder.eProcesscode)]
    [PropertyDisplayName("strDisplayProcessCodeInjection")]
    public virtual string ProcessCodeInjection
    {
      get { return Wrapper.GetProcessCodeInjection(); }
      set
      {
        // Only the empty string is caught here; null passes this test and goes on to the
        // validator.
        if (value == "")
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
          return;
        }
        string oldProcessCode = Wrapper.GetProcessCodeInjection();
        Wrapper.SetProcessCodeInjection(value);
        // The new code is stored before validation because the validator reads it from the wrapped
        // record; an invalid code is then rolled back.
        if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine,
          BaseWrapper))
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrInvalidProcessCode);
          Wrapper.SetProcessCodeInjection(oldProcessCode);
        }
      }
    }
    /// <summary>
    /// Gets or sets ProcessCodeInjectionWork.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eProcessCodeInjectionWork)]
    [PropertyCategory("", "strCategoryProcescode",
      CategorySortOrder.eProcesscode)]
    [PropertyDisplayName("strDisplayProcessCodeInjectionWork")]
    public virtual string ProcessCodeInjectionWork
    {
      get { return Wrapper.GetProcessCodeInjectionWork(); }
      set
      {
        if (value == "")
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
          return;
        }
        string oldProcessCode = Wrapper.GetProcessCodeInjectionWork();
        Wrapper.SetProcessCodeInjectionWork(value);
        // This uses the same pattern as ProcessCodeInjection, but the typed Wrapper is what gets
        // passed to the validator.
        if (!structure.RockSupportValidator.IsValidProcessCode(m_globalData.CurrRefLine,
          Wrapper))
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrInvalidProcessCode);
          Wrapper.SetProcessCodeInjectionWork(oldProcessCode);
        }
      }
    }
    /// <summary>
    /// Gets if drill hole depth isn't empty.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual bool HasDrillHoleDepth
    {
      get { return Wrapper.HasDrillHoleDepth(); }
    }
    /// <summary>
    /// Gets or sets DrillHoleDiameter.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eDrillHoleDiameter)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayDrillHoleDiameter")]
    [System.ComponentModel.TypeConverter(typeof(DefaultIntConverter))]
    public int DrillHoleDiameter
    {
      get { return (int)Wrapper.GetDrillHoleDiameter(); }
      set 
      {
        // The int is promoted to double for the test, so 0 is kept and -1 is refused.
        if(value < 0.0)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeNegative);
          return;
        }
        Wrapper.SetDrillHoleDiameter(value); 
      }
    }
    /// <summary>
    /// Gets if drill hole diameter isn't empty.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual bool HasDrillHoleDiameter
    {
      get { return Wrapper.HasDrillHoleDiameter(); }
    }
    /// <summary>
    /// Gets or sets DrillHoleAngle.
    /// </summary>
    [PropertyOrder(PropertySortOrder.eDrillHoleAngle)]
    [PropertyCategory("", "strCategoryAdditional",
      CategorySortOrder.eAdditional)]
    [PropertyDisplayName("strDisplayDrillHoleAngle")]
    [System.ComponentModel.TypeConverter(typeof(DefaultIntConverter))]
    public int DrillHoleAngle
    {
      get { return (int)Wrapper.GetDrillHoleAngle(); }
      set 
      {
        // Only negatives are refused, so an angle of 0 is stored; the value is not checked against
        // any upper bound.
        if(value < 0.0)
        {
          RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeNegative);
          return;
        }
        Wrapper.SetDrillHoleAngle(value); 
      }
    }
    /// <summary>
    /// Gets if drill hole angle isn't empty.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual bool HasDrillHoleAngle
    {
      get { return Wrapper.HasDrillHoleAngle(); }
    }
    /// <summary>
    /// Gets or sets LeftSectorBoundary.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override int LeftSectorBoundary
    {
      get { return Wrapper.GetLeftSectorBoundary(); }
      set
      {
        Wrapper.SetLeftSectorBoundary(value);
      }
    }
    /// <summary>
    /// Gets or sets InverseLeftSectorBoundary.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override int InverseLeftSectorBoundary
    {
      // The inverse getter and setter use the same wrapper value as LeftSectorBoundary, so setting
      // either one changes both.
      get { return Wrapper.GetLeftSectorBoundary(); }
      set
      {
        Wrapper.SetLeftSectorBoundary(value);
      }
    }
    /// <summary>
    /// Gets or sets RightSectorBoundary.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override int RightSectorBoundary
    {
      get { return Wrapper.GetRightSectorBoundary(); }
      set
      {
        Wrapper.SetRightSectorBoundary(value);
      }
    }
    /// <summary>
    /// Gets or sets InverseRightSectorBoundary.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override int InverseRightSectorBoundary
    {
      // This is the same value as RightSectorBoundary; an injection keeps no separate inverse
      // boundary.
      get { return Wrapper.GetRightSectorBoundary(); }
      set
      {
        Wrapper.SetRightSectorBoundary(value);
      }
    }
    /// <summary>
    /// Gets or sets TextAlignement.
    /// Always returns a fixed default value.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public override TextPosition TextAlignement
    {
      get
      {
          // A new lower left position is built on every read, no matter what was assigned before.
          return new TextPosition(structure.TextPosition.eLowerLeft);
      }
        // Assigned values are discarded, so the alignment cannot be changed for injections.
        set 
        {

        }
    }
    #endregion
    #region Constructors

    /// <summary>
    /// Initialise Wrapper to an empty object.
    /// </summary>
    public Injection()
    {
      // A fresh wrapped object is created before SupportType is set, so the property getters have
      // an object to read from.
      Wrapper = new structure.BaseInjection();
      SupportType = RockSupport.Properties.Resource.strTypeInjection;
    }
    /// <summary>
    /// Initialise Wrapper to given wrapped object.
    /// </summary>
    public Injection(structure.BaseInjection src)
    {
      // src is stored as given; a null src makes every later property access throw
      // NullReferenceException.
      Wrapper = src;
      SupportType = RockSupport.Properties.Resource.strTypeInjection;
    }
    #endregion
    /// <summary>
    /// Gets string representation of this Injection.
    /// </summary>
    /// <returns>string representation of this Injection.</returns>
    public override string ToString()
    {
     // The type name and a tab are put in front of the base text to tell injections apart in
     // listings.
     return "Injection" + ":\t" + base.ToString();
    }
    /// <summary>
    /// Clears drill hole angle.
    /// </summary>
    public void ClearDrillHoleAngle()
    {
      // This clears the stored angle; after clearing, the HasDrillHoleAngle check reports the
      // wrapper's state.
      Wrapper.ClearDrillHoleAngle();
    }
    /// <summary>
    /// Clears drill hole depth.
    /// </summary>
    public void ClearDrillHoleDepth()
    {
      Wrapper.ClearDrillHoleDepth();
    }
    /// <summary>
    /// Clears drill hole diameter.
    /// </summary>
    public void ClearDrillHoleDiameter()
    {
      Wrapper.ClearDrillHoleDiameter();
    }
    /// <summary>
    /// Clears end date and time.
    /// </summary>
    public void ClearEndDateTime()
    {
      Wrapper.ClearEndDateTime();
    }
    /// <summary>
    /// Clears number of drill holes.
    /// </summary>
    public void ClearNumberOfDrillHoles()
    {
      Wrapper.ClearNumberOfDrillHoles();
    }
    /// <summary>
    /// Clears planned pressure.
    /// </summary>
    public void ClearPlannedPressure()
    {
      Wrapper.ClearPlannedPressure();
    }
    /// <summary>
    /// Clears planned water cement.
    /// </summary>
    public void ClearPlannedWaterCement()
    {
      Wrapper.ClearPlannedWaterCement();
    }
    /// <summary>
    /// Clears quantity of dry mass.
    /// </summary>
    public void ClearQuantityOfDryMass()
    {
      Wrapper.ClearQuantityOfDryMass();
    }
    /// <summary>
    /// Validate the chainage.
    /// </summary>
    /// <param name="chainage">The chainege to be validate.</param>
    /// <returns>true if chainage is valid.</returns>
    private bool ValidateChainage(double chainage)
    {
      // double.MaxValue is the empty marker, so an unset chainage fails with the empty value
      // message before the range tests run.
      if(chainage == double.MaxValue)
      {
        RockSupportMessageBox.Show(RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
        return false;
      }
      // The bounds come from m_globalData, so the allowed range changes with the global chainage
      // limits; the minimum is put into the message.
      if(chainage < m_globalData.FromChainage)
      {
        RockSupportMessageBox.Show(string.Format(
          RockSupport.Properties.Resource.strErrFromChainageLessThanMin, m_globalData.FromChainage));
        return false;
      }
      // Both bounds are inclusive. For example, with limits of 100 and 500, values of 100 and 500
      // pass, while 99.5 and 500.1 fail.
      if(chainage > m_globalData.ToChainage)
      {
        RockSupportMessageBox.Show(string.Format(
          RockSupport.Properties.Resource.strErrFromChainageMoreThanMax, m_globalData.ToChainage));
        return false;
      }
      // Reaching this line means the chainage is set and inside the range, and no message has been
      // shown.
      return true;
    }
  }
}
