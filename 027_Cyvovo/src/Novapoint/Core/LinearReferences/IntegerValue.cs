/*
 * Holds the integer that a line identifier attribute must equal. Matches converts the model's
 * value to a 64-bit integer before comparing, and ToString writes the number in invariant form.
 */
using System;
using System.Globalization;

namespace Cyvovo.Novapoint.Core.LinearReferences
{
    /// <summary>
    /// A value of an integer line identifier attribute.
    /// </summary>
    public class IntegerValue : LineIdentifierValue
    {
        public IntegerValue(int value)
        {
            Value = value;
        }

        public int Value { get; private set; }

        public override bool Matches(object attributeValue)
        {
            if (attributeValue == null)
                return false;
            try
            {
                // Strings are parsed and fractional numbers are rounded, so "42" and 42.4 both
                // match 42.
                return Convert.ToInt64(attributeValue, CultureInfo.InvariantCulture) == Value;
            }
            catch (FormatException)
            {
                // A string that is not a whole number counts as no match.
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
