using System;
using System.ComponentModel;
using System.Globalization;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Shows an int in the property grid. Int32.MaxValue marks an empty value: it is shown as an
    /// empty string, and an empty string typed by the user is read back as Int32.MaxValue.
    /// </summary>
    public class DefaultIntConverter : Int32Converter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is int && (int)value == Int32.MaxValue)
                return "";
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null && text.Trim().Length == 0)
                return Int32.MaxValue;
            return base.ConvertFrom(context, culture, value);
        }
    }
}
