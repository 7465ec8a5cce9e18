using System;
using System.Drawing;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// The name, from and to chainage (and, where the element has one, interval) fields at the
    /// top of every element dialog. The chainages must lie within MinChainage and MaxChainage
    /// (when a range is set) and from must not pass to.
    /// </summary>
    public class SectionControl : UserControl
    {
        public Label m_lblName;
        public CTextTextBox m_txtName;
        public CNumberTextBox m_txtFromChainage;
        public CNumberTextBox m_txtToChainage;
        public CNumberTextBox m_txtInterval;
        private Label m_lblFrom;
        private Label m_lblTo;
        private Label m_lblInterval;
        private bool m_bUseInterval = true;

        /// <summary>
        /// Raised when a field was changed by the user.
        /// </summary>
        public event EventHandler SectionUpdated;

        /// <summary>
        /// Raised just before the control shows a message box about a faulty value.
        /// </summary>
        public event EventHandler MessageBoxDisplayed;

        public SectionControl()
        {
            m_lblName = new Label { Text = "Name", Location = new Point(0, 3), Size = new Size(90, 20) };
            m_txtName = new CTextTextBox { Location = new Point(95, 0), Size = new Size(180, 20), TabIndex = 0 };
            m_lblFrom = new Label { Text = "From chainage", Location = new Point(0, 27), Size = new Size(90, 20) };
            m_txtFromChainage = new CNumberTextBox { Location = new Point(95, 24), Size = new Size(90, 20), TabIndex = 1 };
            m_lblTo = new Label { Text = "To chainage", Location = new Point(0, 51), Size = new Size(90, 20) };
            m_txtToChainage = new CNumberTextBox { Location = new Point(95, 48), Size = new Size(90, 20), TabIndex = 2 };
            m_lblInterval = new Label { Text = "Interval", Location = new Point(0, 75), Size = new Size(90, 20) };
            m_txtInterval = new CNumberTextBox { Location = new Point(95, 72), Size = new Size(90, 20), TabIndex = 3 };
            Controls.AddRange(new Control[] { m_lblName, m_txtName, m_lblFrom, m_txtFromChainage, m_lblTo, m_txtToChainage, m_lblInterval, m_txtInterval });
            // Only the user's edits (in the box that has the focus) are reported: a value the dialog
            // sets itself is not a change of the element.
            foreach (TextBox box in new TextBox[] { m_txtName, m_txtFromChainage, m_txtToChainage, m_txtInterval })
                box.TextChanged += (sender, e) => { if (((TextBox)sender).Focused) SectionUpdated?.Invoke(this, EventArgs.Empty); };
            Size = new Size(280, 100);
        }

        public string ElementName
        {
            get { return m_txtName.Text; }
            set { m_txtName.Text = value; }
        }

        public double FromChainage
        {
            get { return m_txtFromChainage.DoubleValue; }
            set { SetValue(m_txtFromChainage, value); }
        }

        public double ToChainage
        {
            get { return m_txtToChainage.DoubleValue; }
            set { SetValue(m_txtToChainage, value); }
        }

        public double Interval
        {
            get { return m_txtInterval.DoubleValue; }
            set { SetValue(m_txtInterval, value); }
        }

        /// <summary>
        /// Writes a value the dialog sets into a field, but not into the one the user is typing in:
        /// the dialog writes all fields again after each edit it is told of, which would put the
        /// caret back to the field's start (and drop a decimal point just typed).
        /// </summary>
        private static void SetValue(CNumberTextBox box, double value)
        {
            if (!box.Focused)
                box.DoubleValue = value;
        }

        /// <summary>
        /// The lowest chainage the element may start at; with MaxChainage 0 no range is checked.
        /// </summary>
        public double MinChainage { get; set; }

        public double MaxChainage { get; set; }

        public bool IntervalVisible
        {
            get { return m_txtInterval.Visible; }
            set { m_lblInterval.Visible = m_txtInterval.Visible = value; }
        }

        /// <summary>
        /// Whether the element has an interval: without one the interval field is hidden and the
        /// control shrinks to the three other fields.
        /// </summary>
        public void UseInterval(bool use)
        {
            m_bUseInterval = use;
            IntervalVisible = use;
            Height = use ? 100 : 77;
        }

        /// <summary>
        /// Checks the fields; true when one is wrong (with showMessage the user is told which).
        /// </summary>
        public bool ForceControlValidation(bool showMessage)
        {
            string message = null;
            if (FromChainage > ToChainage)
                message = "The from chainage must not be greater than the to chainage.";
            else if (MaxChainage > MinChainage && (FromChainage < MinChainage || ToChainage > MaxChainage))
                message = "The chainages must lie between " + MinChainage + " and " + MaxChainage + ".";
            else if (m_bUseInterval && Interval < 0)
                message = "The interval must not be negative.";
            if (message != null && showMessage)
            {
                MessageBoxDisplayed?.Invoke(this, EventArgs.Empty);
                MessageBox.Show(this, message, "Section", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return message != null;
        }
    }
}
