/*
 * Checks that a text box holds a distance that can be parsed, rewrites it in display format, and
 * rejects negative values unless they are allowed. Errors are shown through an optional
 * ErrorProvider.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cyvovo.Core.UnitTransformationWrapper;

namespace Cyvovo.Core.UI
{
    public static class UnitTextBoxValidation
    {
        /// <summary>
        /// Meant as a Validating handler: setting e.Cancel keeps focus in the box. The error
        /// provider may be null, but a null e or sender, or a sender that is not a TextBox, throws.
        /// </summary>
        public static void ValidateDistanceUnitText( object sender, CancelEventArgs e, ErrorProvider errorProvider, bool allowNegative )
		{
			if ( e == null )
			{
				throw new ArgumentNullException("e");
			}
			if ( sender == null )
			{
				throw new ArgumentNullException("sender");
			}

			TextBox textBox = sender as TextBox;
			if ( textBox == null )
			{
				throw new System.InvalidCastException("textBox");
			}

			double value = 0;
			if ( !ValidateDistanceUnit( textBox.Text, out value ) )
			{
				if ( errorProvider != null )
				{
					errorProvider.SetError( textBox, System.String.Format( "{0} is invalid value", textBox.Text ) );
				}

				textBox.Focus();

				e.Cancel = true;
				return;
			}

			// The text is reformatted with precision 3 and a unit suffix before the sign check, so
			// the negative-value message shows the reformatted text.
			FormatDistanceUnit( textBox, value, 3, true );

			if ( !allowNegative && value < 0 )
			{
				if ( errorProvider != null )
				{
					errorProvider.SetError( textBox, System.String.Format( "{0} is negative value", textBox.Text ) );
				}

				textBox.Focus();

				e.Cancel = true;
				return;
			}

			if ( errorProvider != null )
			{
				// An empty string clears any earlier error shown for this box.
				errorProvider.SetError( textBox, "" );
			}
			e.Cancel = false;
		}

		public static bool ValidateDistanceUnit( string text, out double value )
		{
			if ( text == null )
			{
				throw new ArgumentNullException("text");
			}

			Units units = new Units();
			// Parses as an absolute distance; a text that cannot be parsed returns false and does
			// not throw.
			return units.Distance.TryParse( text, DistanceType.Absolute, out value );
		}

		public static void FormatDistanceUnit( TextBoxBase textBox, double value, int precision, bool doAddUnitText )
		{
			Units units = new Units();
			FormatProperties formatProperties = new FormatProperties( precision, doAddUnitText );
			textBox.Text = units.Distance.FormatQuadri2Display( value, formatProperties );
		}
    }
}
