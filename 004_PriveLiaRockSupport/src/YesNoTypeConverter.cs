/*
 * The standard values are marked exclusive, so the grid offers a fixed drop-down of 0 and 1;
 * ConvertTo turns each entry into its word and ConvertFrom turns a picked word back into its
 * number.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Shows a yes/no property kept as 0 (no) and 1 (yes) in the property grid as "No" and "Yes",
    /// offered in a list.
    /// </summary>
    public class YesNoTypeConverter : Int32Converter
    {
        private const string No = "No";
        private const string Yes = "Yes";

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive means the grid takes only the listed values, not free typing.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new[] { 0, 1 });
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only 1 maps to Yes; any other int, such as 2 or -1, shows as No.
            if (destinationType == typeof(string) && value is int)
                return (int)value == 1 ? Yes : No;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // The match trims and ignores case, so " yes " gives 1.
            if (text != null && string.Equals(text.Trim(), Yes, StringComparison.OrdinalIgnoreCase))
                return 1;
            if (text != null && string.Equals(text.Trim(), No, StringComparison.OrdinalIgnoreCase))
                return 0;
            // Any other text, such as "0", falls to Int32Converter and is parsed as a plain
            // number.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
