/*
 * A TextBox that accepts only numeric input. OnKeyPress maps both '.' and ',' to the culture's
 * decimal separator, then drops any character outside digits, signs, backspace and that separator.
 * OnGotFocus saves the text so that OnLostFocus can restore it when the edited text fails to
 * parse. Parsed text is rewritten through SetText, which the Value setter also uses.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
    public class DoubleTextBox : TextBox
    {
        private bool m_AcceptBlank;

        private string m_strPrev = "";

        /// <summary>
        /// A value of -1 keeps default formatting. A value of 2 builds the format "0.00", so
        /// 3.14159 shows as "3.14".
        /// </summary>
        private int m_NumberOfDesimals = -1;

        /// <summary>
        /// Read once in the constructor; the key filter and the separator mapping both compare
        /// against it.
        /// </summary>
        private string m_DesimalSeparator = "";
        public DoubleTextBox() : base()
        {
            m_DesimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
        }

        public bool AcceptBlank
        {
            get { return m_AcceptBlank; }
            set { m_AcceptBlank = value; }
        }

        public int NumberOfDesimals
        {
            get { return m_NumberOfDesimals; }
            set { m_NumberOfDesimals = value; }
        }

        public double Value
        {
            get
            {
                double res = 0;
                try
                {
                    // If parsing fails, res stays 0, so blank or invalid text reads as 0.
                    double.TryParse(Text, out res);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                }

                return res;
            }
            set
            {
                SetText(value);
            }
        }

        private void SetText(double value)
        {
            if (NumberOfDesimals != -1)
            {
                string strDesimals = new string('0', m_NumberOfDesimals);
                Text = value.ToString("0." + strDesimals);

            }
            else
            {
                // Reached only without a fixed decimal count: with AcceptBlank set, a value of
                // -100 displays as empty text.
                if (m_AcceptBlank && value == -100)
                {
                    Text = "";
                    return;
                }

                Text = value.ToString();

            }
        }


        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            var enDecimalSeparator = '\0';

            enDecimalSeparator = '.';

            var seDecimalSeparator = '\0';

            seDecimalSeparator = ',';

            //Replace separator chars 
            if ((e.KeyChar == enDecimalSeparator) | (e.KeyChar == seDecimalSeparator))
            {
                // Under a comma culture, typing '.' inserts ','.
                if (m_DesimalSeparator == ",")
                {
                    e.KeyChar = seDecimalSeparator;

                }
                else
                {
                    e.KeyChar = enDecimalSeparator;
                }

            }



            base.OnKeyPress(e);
            var str = "0123456789-+" + ((char)Keys.Back) + m_DesimalSeparator;
            // Marking a key handled drops it. The mapping above runs first, so either separator
            // key can pass.
            e.Handled = !str.Contains(e.KeyChar.ToString());
        }


        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_strPrev = Text;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            var str = Text;

            // Blank text counts as valid when AcceptBlank is set.
            if (str.Trim().Length == 0 && m_AcceptBlank) str = "0";

            double val;
            var isValid = double.TryParse(str, out val);
            if (isValid)
            {
                m_strPrev = Text;
                // Blank text stays blank rather than being reformatted to "0".
                if ((m_AcceptBlank) && ((Text.Trim() == "")))
                {
                    return;
                }

                SetText(val);
            }
            else
            {
                // Text that does not parse reverts to the text saved on focus.
                Text = m_strPrev;
            }


        }
    }
}
