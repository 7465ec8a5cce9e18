using System;
using System.Linq;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// Reg Exp select sub element minus some characters from original right to left
    /// </summary>
    class RegExSelectSubElementMinusSomeCharOnRight : RegularExpControl.RegularExpEditMethod
    {
        #region Member

        private RegularExpControl m_editor;
        private EventHandler m_validatedHandler;

        public RegExSelectSubElementMinusSomeCharOnRight()
        {
            m_validatedHandler = new EventHandler(OnTextValidated);
        }
        
        /// <summary>
        /// Name to display int he method name
        /// </summary>
        public override string Name
        {
            get
            {
                return Properties.Resources.RegexEditSubElementMinusSomCharOnTheRightMethod;
            }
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

            // Enable the minus character text box
            m_editor.m_txtMinusChar.Enabled = true;

            // Enable the text boxes that we will use
            m_editor.m_txtDelimiter.Enabled = true;
            m_editor.m_txtPosition.Enabled = true;
            m_editor.m_txtVal.Enabled = true;

            // The value box should be read only
            m_editor.m_txtVal.ReadOnly = true;

            m_editor.m_txtDelimiter.Validated += m_validatedHandler;
            m_editor.m_txtPosition.Validated += m_validatedHandler;
            // All three input boxes share one handler, and detach removes the same three.
            m_editor.m_txtMinusChar.Validated += m_validatedHandler;
        }

        /// <summary>
        /// Detach the method from browse control, available controls
        /// Indexed, Delimiter, Value
        /// </summary>
        public override void detach()
        {
            m_editor.m_txtDelimiter.Validated -= m_validatedHandler;
            m_editor.m_txtPosition.Validated -= m_validatedHandler;
            m_editor.m_txtMinusChar.Validated -= m_validatedHandler;

            m_editor = null;
        }

        /// <summary>
        /// On text box value validated, update the method
        /// </summary>
        /// <param name="sender"> El'd </param>
        /// <param name="e"> Args </param>
        void OnTextValidated(object sender, EventArgs e)
        {
            updateValue();
        }

        /// <summary>
        /// Update the Reg Exp value based on parameters
        /// Ex: /^(?:[^\-]+\-){1}([^\-]+)[^\-]{2}/
        /// </summary>
        protected void updateValue()
        {
            int temp = 0;
            // The count is parsed before the position. On failure the old expression is kept and
            // that box gets focus.
            if (!Int32.TryParse(m_editor.m_txtMinusChar.Text, out temp))
            {
                m_editor.m_txtMinusChar.Focus();
                return;
            }

            int position = 1;
            if (!Int32.TryParse(m_editor.m_txtPosition.Text, out position))
            {
                m_editor.m_txtPosition.Focus();
                return;
            }

            // Turns the 1-based position into a skip count, and a position of zero or less
            // captures the first field.
            if (position > 0)
                position--;

            if (string.IsNullOrEmpty(m_editor.m_txtDelimiter.Text))
            {
                m_editor.m_txtDelimiter.Focus();
                return;
            }

            // The delimiter is inserted unescaped into the character classes.
            String notPattern = "[^" + m_editor.m_txtDelimiter.Text + "]";
            String pattern = "[" + m_editor.m_txtDelimiter.Text + "]";
            String notPatternPlus = notPattern + "+";

            // Builds /^(?:[^d]+[d]){n}([^d]+)[^d]{k}/. The greedy capture backs off until exactly
            // k non-delimiter characters remain after it. For position 2, k = 2 and delimiter "-",
            // "ab-cdefg-h" captures "cde" and leaves "fg". The field must hold more than k
            // characters.
            String val = "/^(?:" + notPatternPlus + pattern + "){" + position + "}(" + notPatternPlus + ")" + notPattern + "{" + temp + "}" + "/";
            
            // Please see this link to know more
            // http://reference.sitepoint.com/javascript/RegExp/non-capturing-parentheses
            // http://www.executeprogram.com/regex
            
            m_editor.m_txtVal.Text = val;

            m_editor.ShowTestResult();
        }
        #endregion

        #endregion

    }
}
