/*
 * Filters key presses for numeric input: control characters, digits, a leading minus sign and one
 * decimal separator get through, and every other key goes to IgnoreKeyPress. Two families of
 * handlers share this logic. The Textbox ones cast the sender to TextBoxBase and judge against its
 * text and caret, while the Text ones cast the sender to a string. Each family has four wrappers
 * that pick the allowFloat and allowNegative flags and call the matching Filter method.
 */
namespace Cyvovo.Core.UI
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    public static class KeyboardFiltering
    {
        /// <summary>
        /// Matches the KeyPressEventHandler signature so it can be attached to a KeyPress event; a
        /// sender that is not a TextBoxBase throws InvalidCastException at the cast.
        /// </summary>
        public static void SignedIntTextboxKeyPress(object sender, KeyPressEventArgs e)
        {
            FilterNumericTextBoxKeyPress((TextBoxBase)sender, e, false, true);
        }

        public static void UnsignedIntTextboxKeyPress(object sender, KeyPressEventArgs e)
        {
            FilterNumericTextBoxKeyPress((TextBoxBase)sender, e, false, false);
        }

        public static void SignedFloatTextboxKeyPress(object sender, KeyPressEventArgs e)
        {
            FilterNumericTextBoxKeyPress((TextBoxBase)sender, e, true, true);
        }

        public static void UnsignedFloatTextboxKeyPress(object sender, KeyPressEventArgs e)
        {
            FilterNumericTextBoxKeyPress((TextBoxBase)sender, e, true, false);
        }

        public static void FilterNumericTextBoxKeyPress(TextBoxBase textBox, KeyPressEventArgs e, bool allowFloat, bool allowNegative)
        {
            if (textBox == null)
                throw new ArgumentNullException("textBox");

            if (e == null)
                throw new ArgumentNullException("e");

            // Special case, form feeds from the keyboard
            if (char.IsControl(e.KeyChar))
                return;

            // Any Digit is fine
            if (char.IsDigit(e.KeyChar))
                return;

            // All other case have to be considered case by case
            switch (e.KeyChar)
            {
                // Control characters such as Backspace and any Unicode decimal digit have already
                // returned unfiltered, so only the remaining characters reach this switch.
                case '-':
                    {
                        // A minus is kept only when negatives are allowed and the caret is at
                        // position 0; with the caret at SelectionStart 2 in "12" it is rejected.
                        if (textBox.SelectionStart > 0 || !allowNegative)
                            e.IgnoreKeyPress();
                        break;
                    }

                case '.':
                case ',':
                    {
                        // Only the text before the caret is searched, so a separator after the
                        // caret does not block a new one. An accepted '.' or ',' becomes ',' when
                        // the current culture's decimal separator is "," and '.' otherwise, so
                        // typing '.' in such a culture inserts ','.
                        if (allowFloat && textBox.Text.IndexOfAny(new char[] { '.', ',' }, 0, textBox.SelectionStart) == -1)
                            e.KeyChar = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == "," ? ',' : '.';
                        else
                            e.IgnoreKeyPress();
                        break;
                    }

                // Anything else is considered a typing error
                default:
                    {
                        e.IgnoreKeyPress();
                        break;
                    }
            }
        }

        /// <summary>
        /// The sender itself must be the string to check; any other sender type throws
        /// InvalidCastException.
        /// </summary>
        public static void SignedIntTextKeyPress(object sender, KeyPressEventArgs e)
        {
            FilterNumericTextKeyPress((string)sender, e, false, true);
        }

        public static void UnsignedIntTextKeyPress(object sender, KeyPressEventArgs e)
        {
            FilterNumericTextKeyPress((string)sender, e, false, false);
        }

        public static void SignedFloatTextKeyPress(object sender, KeyPressEventArgs e)
        {
            FilterNumericTextKeyPress((string)sender, e, true, true);
        }

        public static void UnsignedFloatTextKeyPress(object sender, KeyPressEventArgs e)
        {
            FilterNumericTextKeyPress((string)sender, e, true, false);
        }

        public static void FilterNumericTextKeyPress(string text, KeyPressEventArgs e, bool allowFloat, bool allowNegative)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            if (e == null)
                throw new ArgumentNullException("e");

            // Special case, form feeds from the keyboard
            if (char.IsControl(e.KeyChar))
                return;

            // Any Digit is fine
            if (char.IsDigit(e.KeyChar))
                return;

            // All other case have to be considered case by case
            switch (e.KeyChar)
            {
                case '-':
                    {
                        // Here the minus test uses the string length instead of a caret: the minus
                        // is kept only when negatives are allowed and the string has at most one
                        // character.
                        if (text.Length - 1 > 0 || !allowNegative)
                            e.IgnoreKeyPress();
                        break;
                    }

                case '.':
                case ',':
                    {
                        // The separator search covers all but the last character of the string,
                        // and an accepted key is rewritten to the culture's separator as in the
                        // textbox variant.
                        if (allowFloat && text.IndexOfAny(new char[] { '.', ',' }, 0, text.Length - 1) == -1)
                            e.KeyChar = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == "," ? ',' : '.';
                        else
                            e.IgnoreKeyPress();
                        break;
                    }

                // Anything else is considered a typing error
                default:
                    {
                        e.IgnoreKeyPress();
                        break;
                    }
            }
        }
    }
}
