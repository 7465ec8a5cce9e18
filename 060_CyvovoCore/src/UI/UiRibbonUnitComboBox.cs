/*
 * Models a ribbon combo box for a value with a measurement unit. It stores the caption, display
 * and drop-down sizes, measurement type, precision, unit-text flag, numeric value, a default value
 * with a hide flag, the selected item and a connected button. Most setters skip unchanged values
 * and report through NotifyChange with Text, Other or All. The OnChanged override turns any change
 * carrying the Text flag into a TextChanged event. SelectedItem raises ValidateItemChanging and
 * SelectedItemChanged directly, and the public Notify methods let callers raise the enter, leave
 * and drop-down events.
 */
namespace Cyvovo.Core.UI
{
    using Cyvovo.Core.Actions;
    using Cyvovo.Core.UnitTransformationWrapper;
    using System;
    using System.Drawing;

    public class UiRibbonUnitComboBox : UiRibbonChunkItem
    {
        /// <summary>
        /// Apart from the hide flag and the default value, these defaults match
        /// UiRibbonUnitTextBox: three decimals, unit text shown, value 0, editable and UnitString
        /// measurement.
        /// </summary>
        public UiRibbonUnitComboBox(string id)
              : base(String.Empty, id)
        {
            m_Precision = 3;
            m_ShowUnitText = true;
            m_QuadriUnitValue = 0;
            m_Editable = true;
            m_MeasurementType = MeasurementType.UnitString;
            m_HideTextWhenEqualDefaultValue = false;
            m_DefaultValue = -99999.0;
        }

        #region Fields

        private string m_Caption = null;
        private Size m_DisplaySize = new Size(150, 20);
        /// <summary>
        /// The drop-down has its own default size of 120 by 200, separate from the 150 by 20
        /// display size.
        /// </summary>
        private Size m_DropDownSize = new Size(120, 200);
        /// <summary>
        /// Holds a ribbon item rather than a combo entry; the setter compares it by reference.
        /// </summary>
        private UiRibbonChunkItem m_SelectedItem;
        private MeasurementType m_MeasurementType;
        private bool m_Editable;
        private bool m_ShowUnitText;
        private int m_Precision;
        private double m_QuadriUnitValue;
        private UiRibbonButton m_ConnectedButton;
        private bool m_HideTextWhenEqualDefaultValue;
        private double m_DefaultValue;

        #endregion

        #region Public properties

        public virtual string Caption
        {
            get
            {
                return m_Caption;
            }
            set
            {
                if (value == m_Caption)
                    return;

                m_Caption = value;
                NotifyChange(ActionChangeType.Text);
            }
        }

        public bool Editable
        {
            get { return m_Editable; }
            set
            {
                if (value == m_Editable)
                    return;

                m_Editable = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        public UiRibbonChunkItem SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                // Reselecting the same item instance raises neither ValidateItemChanging nor
                // SelectedItemChanged.
                if (value == m_SelectedItem)
                    return;

                m_SelectedItem = value;
                OnSelectedItemChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets/sets the button that is connected to me. Clicking on this button will fire ParameterizedCommand
        /// and pass this combobox to commmand. The connected button will double up like detached part of this
        /// </summary>
        public UiRibbonButton ConnectedButton
        {
            get
            {
                return m_ConnectedButton;
            }
            set
            {
                if (value == m_ConnectedButton)
                    return;

                m_ConnectedButton = value;
                // Reassigning the same button instance raises nothing; a different one reports an
                // Other change.
                NotifyChange(ActionChangeType.Other);
            }
        }

        public Size DisplaySize
        {
            get
            {
                return m_DisplaySize;
            }
            set
            {
                if (value == m_DisplaySize)
                    return;

                m_DisplaySize = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        public Size DropDownSize
        {
            get
            {
                return m_DropDownSize;
            }
            set
            {
                if (value == m_DropDownSize)
                    return;

                m_DropDownSize = value;
                NotifyChange(ActionChangeType.Other);
            }
        }

        public MeasurementType Measurement
        {
            get
            {
                return m_MeasurementType;
            }
            set
            {
                if (m_MeasurementType != value)
                {
                    m_MeasurementType = value;
                    // Unlike the other setters, Measurement reports ActionChangeType.All;
                    // OnChanged raises TextChanged for it only if All carries the Text flag.
                    NotifyChange(ActionChangeType.All);
                }
            }
        }

        public int Precision
        {
            get
            {
                return m_Precision;
            }
            set
            {
                if (value == m_Precision)
                    return;

                m_Precision = value;
                // Precision, ShowUnitText, HideTextWhenEqualDefaultValue, DefaultValue and Caption
                // all report a Text change, so each of them also raises TextChanged through
                // OnChanged.
                NotifyChange(ActionChangeType.Text);
            }
        }

        public bool ShowUnitText
        {
            get
            {
                return m_ShowUnitText;
            }
            set
            {
                if (value == m_ShowUnitText)
                    return;

                m_ShowUnitText = value;
                NotifyChange(ActionChangeType.Text);
            }
        }

        public double QuadriUnitValue
        {
            get
            {
                return m_QuadriUnitValue;
            }
            set
            {
                // With double equality, NaN never matches itself, so assigning NaN again always
                // passes this guard and rewrites Text.
                if (value == m_QuadriUnitValue)
                    return;

                // No NotifyChange is called here. Instead the value goes into the base Text
                // property through double.ToString, which uses the current culture and ignores
                // Precision, so 1.5 becomes "1,5" where the decimal separator is a comma.
                m_QuadriUnitValue = value;

                // This is not exactly how other components work, but is the least invasive way to make
                // sure that things work for a text box
                Text = m_QuadriUnitValue.ToString();
            }
        }

        public bool HideTextWhenEqualDefaultValue
        {
            get
            {
                return m_HideTextWhenEqualDefaultValue;
            }
            set
            {
                if (value == m_HideTextWhenEqualDefaultValue)
                    return;

                m_HideTextWhenEqualDefaultValue = value;
                NotifyChange(ActionChangeType.Text);
            }
        }

        public double DefaultValue
        {
            get
            {
                return m_DefaultValue;
            }
            set
            {
                if (value == m_DefaultValue)
                    return;

                m_DefaultValue = value;
                NotifyChange(ActionChangeType.Text);
            }
        }

        #endregion

        /// <summary>
        /// Occurs when the value in the text box changes.
        /// </summary>
        public event EventHandler TextChanged;
        /// <summary>
        /// Occurs when the text box is left.
        /// </summary>
        public event EventHandler TextBoxLeave;
        /// <summary>
        /// Occurs when the text box is entered.
        /// </summary>
        public event EventHandler TextBoxEnter;
        /// <summary>
        /// Occurs when the selected item is changed, before SelectedItemChanged.
        /// </summary>
        public event EventHandler ValidateItemChanging;
        /// <summary>
        /// Occurs when the selected item is changed.
        /// </summary>
        public event EventHandler SelectedItemChanged;
        /// <summary>
        /// Occurs when the drop down is being displayed.
        /// </summary>
        public event EventHandler BeforeDropDown;

        /// <summary>
        /// The Notify methods are public so that code outside the model can raise TextBoxEnter,
        /// TextBoxLeave and BeforeDropDown; this class never calls them itself.
        /// </summary>
        public void NotifyTextBoxEnter()
        {
            OnTextBoxEnter(EventArgs.Empty);
        }

        public void NotifyTextBoxLeave()
        {
            OnTextBoxLeave(EventArgs.Empty);
        }

        public void NotifyBeforeDropDown()
        {
            OnBeforeDropDown(EventArgs.Empty);
        }

        /// <summary>
        /// The base handling runs first, then TextChanged follows; HasFlag is also true for
        /// combined change types that include Text.
        /// </summary>
        protected override void OnChanged(ActionChangedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            base.OnChanged(e);

            if (e.ChangeType.HasFlag(ActionChangeType.Text))
                OnTextChanged(EventArgs.Empty);
        }

        protected virtual void OnTextChanged(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            // Copying the delegate to a local means a handler removed on another thread between
            // the check and the call cannot leave a null to invoke.
            var handler = TextChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTextBoxLeave(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = TextBoxLeave;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnSelectedItemChanged(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            // ValidateItemChanging runs after the new item is already stored. An exception from
            // one of its handlers leaves the new value in place and stops SelectedItemChanged from
            // being raised.
            if (ValidateItemChanging != null)
                ValidateItemChanging(this, e);
            var handler = SelectedItemChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnTextBoxEnter(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = TextBoxEnter;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnBeforeDropDown(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = BeforeDropDown;
            if (handler != null)
                handler(this, e);
        }
    }
}
