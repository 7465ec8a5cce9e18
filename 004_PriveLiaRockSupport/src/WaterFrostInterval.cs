/*
 * Exposes a structure.WaterFrostInterval to a property grid and defines two property descriptors.
 * Sub-type and colour go through m_wrapper, while text position, sector boundaries and chainages
 * go through the inherited BaseWrapper. Those latter properties depend on GlobalData.CurrRefLine:
 * when its blast direction is inverted, shown values are mirrored or their sides swapped, and
 * converted back before they are stored. A setter that rejects a value shows a message and returns
 * without changing anything, so no exception reaches the grid. MyPropertyDescriptor forwards to
 * another descriptor but reports its own read-only flag, and DocumentListPropertyDescriptor serves
 * a stored value that does not depend on the component.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

using System.ComponentModel.Design;
using PriveLiaClassLibrary.Source;

namespace PriveLia.RockSupport
{
    [TypeConverter(typeof(PropertySorter))]
    public class WaterFrostInterval : Leakage
    {
        private structure.WaterFrostInterval m_wrapper = null;
        private GlobalData m_globalData = null;
  
        /// <summary>
        /// External Constructor
        /// </summary>
        /// <param name="src"></param>
        public WaterFrostInterval(structure.WaterFrostInterval src)
            : base(src)
        {
            // m_wrapper holds the same src given to the base class, typed as the derived wrapper.
            // GlobalData is fetched once, but its CurrRefLine is read on every access, so a
            // reference line must be current before the position, boundary or chainage properties
            // are used.
            m_wrapper = src;
            m_globalData = GlobalData.GetSingleton();
        }

        [Browsable(false)]
        public new structure.WaterFrostInterval Wrapper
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

        // Generic Category
        [PropertyOrder(PropertySortOrder.eSurveyData),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric),
        PropertyDisplayName("strDisplayLeakageType")]
        public string LeakageType
        {
            // Returns a fixed resource text; the setter ignores assignments.
            get 
            {
                return PriveLia.RockSupport.Properties.Resource.strWaterFrostInterval;
            }
            set 
            {
            }
        }
        /// <summary>
        /// RefreshProperties.All makes the grid re-read every property after the sub-type changes.
        /// </summary>
        [TypeConverter(typeof(WaterFrostTypeConverter)),
        RefreshProperties(RefreshProperties.All),
        PropertyOrder(PropertySortOrder.eSupportType),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric),
        PropertyDisplayName("strDisplayWaterFrostType")]
        public new int WaterFrostType
        {
            get { return (int) m_wrapper.GetWaterFrostSubType(); }
            set 
            {
                // Negative indexes are clamped to 0, so -1 is stored as sub-type 0. Values that
                // are too large are cast without any check.
                int index = value >= 0 ? value : 0;
                m_wrapper.SetWaterFrostSubType((structure.WaterFrostSubType) index);
            }
        }

        [
        PropertyOrder(PropertySortOrder.eWaterFrostPaintColor),
        PropertyCategory("", "strCategoryAdditional", CategorySortOrder.eGeneric),
        Editor(typeof(MyColorEditor), typeof(UITypeEditor)),
        PropertyDisplayName("strDisplayEntityColor")]
        public Color EntityColor
        {
            get
            {
                // Colours are stored as Win32 COLORREF values, so pure red (255,0,0) is stored as
                // 0x0000FF. Alpha is dropped on the way in, so a colour read back is always
                // opaque.
                return ColorTranslator.FromWin32((int)m_wrapper.GetRGBColor());
            }
            set
            {
                m_wrapper.SetRGBColor((uint)ColorTranslator.ToWin32(value));
            }
        }

        [
        Editor(typeof(AligmenentPicker), typeof(UITypeEditor)),
        PropertyOrder(PropertySortOrder.eTextPosition),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric),
        PropertyDisplayName("strDisplayTextPosition")]
        public TextPosition TextAlignement
        {
            get
            {
                // The stored position is kept in the non-inverted frame. When the blast direction
                // is inverted, the getter mirrors it for display and the setter mirrors the chosen
                // value back before storing it.
                structure.TextPosition pos = BaseWrapper.GetTextPosition();

                if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
                {
                    pos = Utils.MirrorTextPosition(pos);
                }
                TextPosition t = new TextPosition(pos);

                return t;
            }
            set
            {
                structure.TextPosition pos = value.Position;

                if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
                {
                    pos = Utils.MirrorTextPosition(pos);
                }

                BaseWrapper.SetTextPosition(pos);
            }
        }

        [ PropertyOrder(PropertySortOrder.eRightBoundary),
        TypeConverter(typeof(ProfileBoundaryConverter)),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric),
        PropertyDisplayName("strDisplayRightSectorBoundary")]
        public int RightSectorBoundary
        {
            get
            {
                // While the blast direction is inverted, the value shown comes from
                // GetInverseRightSectorBoundary, which matches the side swap done by the setter.
                if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
                {
                    return BaseWrapper.GetInverseRightSectorBoundary(); 
                }
                return BaseWrapper.GetRightSectorBoundary();
            }
            set
            {
                // Zero is refused with a message. Under an inverted blast direction, the value is
                // converted with CalculateInverseSectorBoundary and stored as the left boundary
                // because the sides swap; otherwise it is stored as the right boundary unchanged.
                if (value == 0)
                {
                    RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrInvalidValue);
                    return;
                }

                if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
                {
                    int t = BaseWrapper.CalculateInverseSectorBoundary(value);
                    BaseWrapper.SetLeftSectorBoundary(t); 
                }
                else
                {
                    BaseWrapper.SetRightSectorBoundary(value);
                }

            }
        }

        [PropertyOrder(PropertySortOrder.eLeftBoundary),
        TypeConverter(typeof(ProfileBoundaryConverter)),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric),
        PropertyDisplayName("strDisplayLeftSectorBoundary")]
        public int LeftSectorBoundary
        {
            get 
            {
                if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
                {
                    return BaseWrapper.GetInverseLeftSectorBoundary(); 
                }
                return BaseWrapper.GetLeftSectorBoundary();
            }
            set
            {
                // Works like RightSectorBoundary with the sides exchanged: zero is refused, and
                // under inversion the converted value is stored as the right boundary.
                if (value == 0)
                {
                    RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrInvalidValue);
                    return;
                }
              
                if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
                {
                    int t = BaseWrapper.CalculateInverseSectorBoundary(value);
                    BaseWrapper.SetRightSectorBoundary(t); 
                }
                else
                {
                    BaseWrapper.SetLeftSectorBoundary(value);
                }
            }
        }


        [TypeConverter(typeof(DefaultDoubleConverter)),
        PropertyOrder(PropertySortOrder.eFromChainage),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric),
        PropertyDisplayName("strDisplayFromChainage")]
        public virtual double FromChainage
        {
            get
            {
                return BaseWrapper.GetFromChainage(); ;
            }
            set
            {
                StringBuilder errMess = new StringBuilder();
                int error = 0;

                // double.MaxValue marks an empty entry and is refused.
                if (value == double.MaxValue)
                {
                    RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrValueCanNotBeEmtpy);
                    return;
                }
                // Checks run in this order: empty entry, then the single chainage through
                // GlobalData, then the interval against the stored ToChainage. The first check
                // that fails shows its message and keeps the old value.
                if (!m_globalData.IsValidChainage(value))
                {
                    RockSupportMessageBox.Show(PriveLia.RockSupport.Properties.Resource.strErrorChainageNotValid);
                    return;
                }

                if (!structure.RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, value, BaseWrapper.GetToChainage(), errMess, ref error))
                {
                    // Error code -2 from the validator selects the DCM-coverage message; any other
                    // failure gets the general interval message.
                    RockSupportMessageBox.Show(error == -2 ? PriveLia.RockSupport.Properties.Resource.strErrIntervalDCMNotCovered : PriveLia.RockSupport.Properties.Resource.strErrIntervalNotCovered);
                    return;
                }
                BaseWrapper.SetFromChainage(value);
            }
        }

        [TypeConverter(typeof(DefaultDoubleConverter)),
        PropertyOrder(PropertySortOrder.eToChainage),
        PropertyCategory("", "strCategoryGeneric", CategorySortOrder.eGeneric),
        PropertyDisplayName("strDisplayToChainage")]
        public virtual double ToChainage
        {
            get
            {
                return BaseWrapper.GetToChainage(); ;
            }
            set
            {
                StringBuilder errMess = new StringBuilder();
                int error = 0;

                // Uses the same checks as FromChainage, except that the interval tested runs from
                // the stored FromChainage to the new value.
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
                if (!structure.RockSupportValidator.IsValidChainageInterval(m_globalData.CurrRefLine, BaseWrapper.GetFromChainage(), value, errMess, ref error))
                {
                    RockSupportMessageBox.Show(error == -2 ? PriveLia.RockSupport.Properties.Resource.strErrIntervalDCMNotCovered : PriveLia.RockSupport.Properties.Resource.strErrIntervalNotCovered);
                    return;
                }
                BaseWrapper.SetToChainage(value);
            }
        }
    }

    #region Property Descriptor

    /// <summary>
    /// Wraps another descriptor and forwards value access, reset and component type to it, while
    /// read-only is decided by its own flag.
    /// </summary>
    public class MyPropertyDescriptor : PropertyDescriptor
    {
        PropertyDescriptor _pd = null;
        public MyPropertyDescriptor(PropertyDescriptor pd)
            : base(pd)
        {
            _pd = pd;
        }

        public bool ReadOnly
        {
            get
            {
                return bReadOnly;
            }
            set
            {
                bReadOnly = value;
            }
        }
        /// <summary>
        /// Defaults to true, so a wrapped property shows as read-only in the grid until ReadOnly is
        /// set to false.
        /// </summary>
        private bool bReadOnly = true;

        /// <summary>
        /// Reset is never offered, even though ResetValue would forward to the wrapped descriptor.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }
        public override Type ComponentType
        {
            get
            {
                return _pd.ComponentType;
            }
        }
        public override object GetValue(object component)
        {
            return _pd.GetValue(component);
        }
        public override bool IsReadOnly
        {
            get
            {
                return bReadOnly;
            }
        }
        public override void ResetValue(object component)
        {
            _pd.ResetValue(component);
        }
        /// <summary>
        /// Always reports the value as worth serializing, whatever it holds.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }
        public override void SetValue(object component, object value)
        {
            _pd.SetValue(component, value);
        }
        public override Type PropertyType
        {
            get
            {
                return _pd.GetType();
            }
        }
    }


    /// <summary>
    /// Serves a single stored value under the given name and attributes. The component passed to
    /// GetValue and SetValue is ignored, so every component sees the same value.
    /// </summary>
    public class DocumentListPropertyDescriptor : PropertyDescriptor
    {
        private object objValue;
        public DocumentListPropertyDescriptor(string name, object value, Attribute[] attrs) : base(name, attrs) {
            objValue = value;
        } 
       

        #region PropertyDescriptor methods

        public override bool CanResetValue(object component) {
            return false;
        }

        public override Type ComponentType {
            get {
                return null;
            }
        }

        public override object GetValue(object component) {
            return objValue;
        }

        /// <summary>
        /// Always reports read-only, yet SetValue still replaces the stored value when it is called
        /// directly.
        /// </summary>
        public override bool IsReadOnly {
            get {
                return true;
            }
        }

        /// <summary>
        /// Reset has no effect, which matches CanResetValue returning false.
        /// </summary>
        public override void ResetValue(object component) {
            }

        public override bool ShouldSerializeValue(object component) {
            return true;
        }

        public override void SetValue(object component, object value) {
            objValue= value;
        }
        /// <summary>
        /// The property type is the runtime type of the current value, so it changes if SetValue
        /// stores an object of another type.
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                return objValue.GetType();
            }
        }
        #endregion
    }


    #endregion
}
