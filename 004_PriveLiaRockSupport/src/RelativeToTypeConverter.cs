/*
 * The standard values are marked exclusive, so the grid offers a fixed drop-down of 0 and 1;
 * ConvertTo turns each entry into its text and ConvertFrom turns a picked text back into its
 * number.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace NovaPoint
{
    /// <summary>
    /// Shows what a strike and dip is measured relative to, kept as 0 (the tunnel axis) and 1
    /// (north), as "Tunnel axis" and "North", offered in a list.
    /// </summary>
    public class RelativeToTypeConverter : Int32Converter
    {
        private const string Axis = "Tunnel axis";
        private const string North = "North";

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
            // Only 1 maps to North; any other int, such as 2 or -1, shows as Tunnel axis.
            if (destinationType == typeof(string) && value is int)
                return (int)value == 1 ? North : Axis;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // The match trims and ignores case, so " NORTH " gives 1.
            if (text != null && string.Equals(text.Trim(), North, StringComparison.OrdinalIgnoreCase))
                return 1;
            if (text != null && string.Equals(text.Trim(), Axis, StringComparison.OrdinalIgnoreCase))
                return 0;
            // Any other text, such as "1", falls to Int32Converter and is parsed as a plain
            // number.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
