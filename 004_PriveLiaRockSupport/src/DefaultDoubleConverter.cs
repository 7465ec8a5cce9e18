using System;
using System.ComponentModel;
using System.Globalization;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Shows a double in the property grid. double.MaxValue marks an empty value: it is shown as an
    /// empty string, and an empty string typed by the user is read back as double.MaxValue, which
    /// the property setters then treat as empty.
    /// </summary>
    public class DefaultDoubleConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is double && (double)value == double.MaxValue)
                return "";
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                text = text.Trim();
                if (text.Length == 0)
                    return double.MaxValue;
                // Both a comma and a point are taken as the decimal separator.
                string separator = (culture ?? CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator;
                text = text.Replace(",", separator).Replace(".", separator);
                return double.Parse(text, NumberStyles.Float, culture ?? CultureInfo.CurrentCulture);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
