using System;
using System.Linq;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    ///  Concrete Regular Expression Edit Method for select sub element by delimiter and index
    /// </summary>
    internal class RegExSelectSubElementMethod : RegularExpControl.RegularExpEditMethod
    {
        #region Members
        private RegularExpControl m_editor;
        private EventHandler m_validatedHandler;

        public RegExSelectSubElementMethod()
        {
            // The handler is created once per instance, which keeps subscription and
            // unsubscription symmetric.
            m_validatedHandler = new EventHandler(OnTextValidated);
        }

        #region Override RegularpExpEditMethod
        /// <summary>
        /// Attach the method to browse control, available controls
        /// Indexed, Delimiter, Value
        /// </summary>
        /// <param name="control"> Control to work on </param>
        public override void attach(RegularExpControl control)
        {
            m_editor = control;

            // Disalbe the no useful text boxes
            m_editor.m_txtMinusChar.Enabled = false;

            // Enable the text boxes that we will use
            m_editor.m_txtDelimiter.Enabled = true;
            m_editor.m_txtPosition.Enabled = true;
            m_editor.m_txtVal.Enabled = true;

            // The value box should be read only
            m_editor.m_txtVal.ReadOnly = true;

            // Both boxes share one handler instance so that detach can remove exactly what attach
            // added.
            m_editor.m_txtDelimiter.Validated += m_validatedHandler;
            m_editor.m_txtPosition.Validated += m_validatedHandler;
        }

        void OnTextValidated(object sender, EventArgs e)
        {
            updateValue();
        }

        /// <summary>
        /// Detach the method from browse control, available controls
        /// Indexed, Delimiter, Value
        /// </summary>
        public override void detach()
        {
            m_editor.m_txtDelimiter.Validated -= m_validatedHandler;
            m_editor.m_txtPosition.Validated -= m_validatedHandler;

            m_editor = null;
        }

        protected void updateValue()
        {
            int temp = 1;
            // If the position is not a whole number, focus returns to that box and the previous
            // expression stays in place.
            if (!Int32.TryParse(m_editor.m_txtPosition.Text, out temp))
            {
                m_editor.m_txtPosition.Focus();
                return;
            }

            // The position box is 1-based but the quantifier counts skipped fields, so it is
            // reduced by one. A value of 0 or below is left as it is, which gives a count of zero
            // and captures the first field.
            if (temp > 0)
                temp--;

            if (string.IsNullOrEmpty(m_editor.m_txtDelimiter.Text))
            {
                m_editor.m_txtDelimiter.Focus();
                return;
            }

            // The delimiter text goes into a character class unescaped. A multi-character entry
            // matches any one of its characters, not the whole sequence.
            String notPattern = "[^" + m_editor.m_txtDelimiter.Text + "]";
            String patten = "[" + m_editor.m_txtDelimiter.Text + "]";
            String notPatternPlus = notPattern + "+";

            // Builds /^(?:[^d]+[d]){n}([^d]+)/ with the delimiter d and n = position - 1. For
            // position 3 and delimiter "-", "a-b-c-d" skips two fields and captures "c".
            String val = "/^(?:" + notPatternPlus + patten + "){" + temp + "}(" +notPatternPlus+")/";
            m_editor.m_txtVal.Text = val;

            m_editor.ShowTestResult();
        }

        #endregion Override RegularpExpEditMethod

        public override string Name
        {
            get
            {
                return Properties.Resources.RegexEditSubElementMethod;
            }
        }

        #endregion Members
    }
}
