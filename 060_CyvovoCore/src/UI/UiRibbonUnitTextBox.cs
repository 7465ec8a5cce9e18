/*
 * Models a ribbon text box for a value with a measurement unit, storing caption, display size,
 * measurement type, precision, unit-text flag, editability and the numeric value. Setters skip
 * unchanged values and report through NotifyChange. The OnChanged override raises TextChanged
 * whenever a change carries the Text flag. NotifyTextBoxEnter and NotifyTextBoxLeave are the
 * public way to raise the focus events. It follows UiRibbonUnitComboBox, without the drop-down,
 * selection, connected button and default-value members.
 */
namespace Cyvovo.Core.UI
{
    using Cyvovo.Core.Actions;
    using Cyvovo.Core.UnitTransformationWrapper;
    using System;
    using System.Drawing;

    public class UiRibbonUnitTextBox : UiRibbonChunkItem
    {
        #region Fields

        /// <summary>
        /// Caption and display size take their defaults here; the remaining fields are set in the
        /// constructor.
        /// </summary>
        private string m_Caption = null;
        private Size m_DisplaySize = new Size(150, 20);
        private MeasurementType m_MeasurementType;
        private bool m_Editable;
        private bool m_ShowUnitText;
        private int m_Precision;

        private double m_QuadriUnitValue;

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
                // Caption, Precision and ShowUnitText report a Text change, so each also raises
                // TextChanged through OnChanged.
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
                    // A new measurement type reports ActionChangeType.All instead of a single kind
                    // of change.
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
                // NaN never equals itself, so reassigning NaN always passes this guard.
                if (value == m_QuadriUnitValue)
                    return;

                // The value bypasses NotifyChange and is written to the base Text property through
                // double.ToString, which uses the current culture and not Precision. A value of
                // 2.25 with Precision 1 still becomes "2.25" where the decimal separator is a
                // point.
                m_QuadriUnitValue = value;

                // This is not exactly how other components work, but is the least invasive way to make
                // sure that things work for a text box
                Text = m_QuadriUnitValue.ToString();
            }
        }

        #endregion

        /// <summary>
        /// These field defaults are the same values UiRibbonUnitComboBox sets for its matching
        /// fields.
        /// </summary>
        public UiRibbonUnitTextBox(string id)
            : base(String.Empty, id)
        {
            m_Precision = 3;
            m_ShowUnitText = true;
            m_QuadriUnitValue = 0;
            m_Editable = true;
            m_MeasurementType = MeasurementType.UnitString;
        }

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

        public void NotifyTextBoxEnter()
        {
            OnTextBoxEnter(EventArgs.Empty);
        }

        public void NotifyTextBoxLeave()
        {
            OnTextBoxLeave(EventArgs.Empty);
        }

        protected override void OnChanged(ActionChangedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            // The base OnChanged runs before TextChanged is raised, and HasFlag also matches
            // combined change types that include Text.
            base.OnChanged(e);

            if (e.ChangeType.HasFlag(ActionChangeType.Text))
                OnTextChanged(EventArgs.Empty);
        }

        protected virtual void OnTextChanged(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            // The local copy means a concurrent unsubscribe between the null check and the call
            // cannot cause a null invocation.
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

        protected virtual void OnTextBoxEnter(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = TextBoxEnter;
            if (handler != null)
                handler(this, e);
        }
    }
}
