using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls
{
    /// <summary>
    /// Represents a numeric up down control that hosted in a ToolStrip.
    /// </summary>
    public class NumericUpDownToolStripControl : ToolStripControlHost
    {
        /// <summary>
        /// Event fired when the value changed
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public NumericUpDownToolStripControl()
            : base(new NumericUpDown())
        {
        }

        /// <summary>
        /// Gets the NumericUpDown control
        /// </summary>
        public NumericUpDown NumericUpDownControl
        {
            get { return Control as NumericUpDown; }
        }

        /// <summary>
        /// Raised with this host as sender rather than the inner NumericUpDown, so handlers see the
        /// tool strip item.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        /// <summary>
        /// The hosting base calls this with the hosted control; the cast assumes it is always a
        /// NumericUpDown, as passed in the constructor.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
            NumericUpDown numControl = control as NumericUpDown;
            numControl.ValueChanged += OnValueChanged;
        }

        /// <summary>
        /// Detaches the same handler attached in OnSubscribeControlEvents so the inner control
        /// holds no reference to this host.
        /// </summary>
        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
            NumericUpDown numControl = control as NumericUpDown;
            numControl.ValueChanged -= OnValueChanged;
        }
    }
}
