using System;
using System.Drawing;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Represents a combo box with a caption
    /// </summary>
    public class UiRibbonComboBox : UiRibbonChunkItem
    {
        /// <summary>
        /// The combo box display area defaults to 150 by 20 and the drop-down to 120 by 200;
        /// neither size is validated.
        /// </summary>
        private bool m_Editable;
        private string m_Caption;
        private UiRibbonChunkItem m_SelectedItem;
        private InputFilterType m_InputFilter;
        private UiRibbonButton m_ConnectedButton;
        private Size m_DisplaySize = new Size(150, 20);
        private Size m_DropDownSize = new Size(120, 200);

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonComboBox"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public UiRibbonComboBox(string id)
            : base(string.Empty, id)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="UiRibbonComboBox"/> is editable.
        /// </summary>
        /// <value><c>true</c> if editable; otherwise, <c>false</c>.</value>
        public bool Editable
        {
            get { return m_Editable; }
            set
            {
                if (value != m_Editable)
                {
                    m_Editable = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
        /// <summary>
        /// Gets or sets the caption used for the combo box input control.
        /// </summary>
        /// <value>The caption.</value>
        public virtual string Caption
        {
            get { return m_Caption; }
            set {
                // Strings compare by value, and null and empty count as different, so switching
                // between them notifies.
                if (value != m_Caption)
                {
                    m_Caption = value;
                    // This is raised as a Text change so that OnChanged below also fires
                    // TextChanged.
                    NotifyChange(ActionChangeType.Text);
                }
            }
        }
        /// <summary>
        /// Gets or sets the input filter.
        /// </summary>
        /// <value>The input filter.</value>
        public InputFilterType InputFilter
        {
            get { return m_InputFilter; }
            set
            {
                if (value != m_InputFilter)
                {
                    // The default is Normal, the first member of the enum.
                    m_InputFilter = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
   

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public UiRibbonChunkItem SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                if (value == m_SelectedItem)
                    return;
                // Only SelectedItemChanged is raised, not the general change notification, so
                // Changed listeners are not told of a new selection. The value is not checked
                // against the child items.
                m_SelectedItem = value;
                OnSelectedItemChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Gets or sets the connected button.
        /// </summary>
        /// <value>The connected button.</value>
        public UiRibbonButton ConnectedButton
        {
            get { return m_ConnectedButton; }
            set
            {
                if (value != m_ConnectedButton)
                {
                    m_ConnectedButton = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
        /// <summary>
        /// Gets or sets the size of the display.
        /// </summary>
        /// <value>The size of the display.</value>
        public Size DisplaySize
        {
            get
            {
                return m_DisplaySize;
            }
            set
            {
                if (value != m_DisplaySize)
                {
                    m_DisplaySize = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
        /// <summary>
        /// Gets or sets the size of the drop down.
        /// </summary>
        /// <value>The size of the drop down.</value>
        public Size DropDownSize
        {
            get
            {
                return m_DropDownSize;
            }
            set
            {
                if (value != m_DropDownSize)
                {
                    m_DropDownSize = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }

        /// <summary>
        /// Occurs when the selected item changes.
        /// </summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>
        /// Occurs when the text changes.
        /// </summary>
        public event EventHandler TextChanged;

        /// <summary>
        /// Called when the text box control is about to lose control
        /// </summary>
        public event EventHandler TextBoxLeave;

        /// <summary>
        /// Called when the combo box is about to bring up the drop down.
        /// </summary>
        public event EventHandler BeforeDropDown;

        /// <summary>
        /// Called when the text box control is about to recieve control
        /// </summary>
        public event EventHandler TextBoxEnter;


        /// <summary>
        /// Notifies the text box enter.
        /// </summary>
        public void NotifyTextBoxEnter()
        {
            // These public Notify methods let code outside the class raise the events whose On
            // methods are protected.
            OnTextBoxEnter(EventArgs.Empty);
        }
        /// <summary>
        /// Notifies the text box leave.
        /// </summary>
        public void NotifyTextBoxLeave()
        {
            OnTextBoxLeave(EventArgs.Empty);
        }
        /// <summary>
        /// Notifies the before drop down.
        /// </summary>
        public void NotifyBeforeDropDown()
        {
            OnBeforeDropDown(EventArgs.Empty);
        }

        /// <summary>
        /// Raises the <see cref="Cyvovo.Core.UI.UiRibbonChunkItem.Changed" /> event.
        /// </summary>
        /// <param name="e">The <see cref="Cyvovo.Core.Actions.ActionChangedEventArgs"/> instance containing the data for the event.</param>
        protected override void OnChanged(ActionChangedEventArgs e)
        {
            if (e == null)
            {
                // Null is rejected here rather than passed on to handlers.
                throw new ArgumentNullException("e");
            }
            // The base runs first, so Changed listeners run before TextChanged. TextChanged fires
            // for any change whose flags include Text, including combined flags.
            base.OnChanged(e);
            if(e.ChangeType.HasFlag(ActionChangeType.Text))
                OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Raises the <see cref="TextChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the data for the event.</param>
        protected virtual void OnTextChanged(EventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            // The local copy guards against a handler unsubscribing between the check and the
            // call.
            EventHandler handler = TextChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Called when [selected item changed].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnSelectedItemChanged(EventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            var handler = SelectedItemChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Fires the <see cref="UiRibbonComboBox.TextBoxLeave"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected virtual void OnTextBoxLeave(EventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            var handler = TextBoxLeave;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Fires the <see cref="UiRibbonComboBox.TextBoxEnter"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected virtual void OnTextBoxEnter(EventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            var handler = TextBoxEnter;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Fires the <see cref="UiRibbonComboBox.BeforeDropDown"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected virtual void OnBeforeDropDown(EventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            var handler = BeforeDropDown;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Represents the various filter types available
        /// </summary>
        public enum InputFilterType
        {
            /// <summary>
            /// All input is ok
            /// </summary>
            Normal,
            /// <summary>
            /// Integer input only
            /// </summary>
            Integer,
            /// <summary>
            /// Floating point input only
            /// </summary>
            Float,
            /// <summary>
            /// Integer input only with positive value
            /// </summary>
            PositiveInteger,
            /// <summary>
            /// Floating point input only with positive value
            /// </summary>
            PositiveFloat,
            /// <summary>
            /// Hexadecimal input only
            /// </summary>
            Hexadecimal,
            /// <summary>
            /// Decimal or hexadecimal input
            /// </summary>
            DecAndHex,

            // Files of other versions name some values by other names: those stand for the same value.
            None = Normal,
            Decimal = Float,
            AllNumbersOnly = Float,
            Single = Float,
            NotMinus = PositiveFloat,
            NotFloatingPointNumber = Integer,
            UnsignedInt = PositiveInteger,
            Strict = Normal,
            FlexibleDecimalNumber = Float,
        }
    }
}
