using System;
using System.ComponentModel;
using System.Globalization;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Shows a date in the short date format of the current thread culture. DateTime.MinValue
    /// stands for no date: it is shown as an empty string, and an empty string is read back as
    /// DateTime.MinValue.
    /// </summary>
    public class DefaultDateConverter : DateTimeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is DateTime)
            {
                DateTime dateTime = (DateTime)value;
                if (dateTime == DateTime.MinValue)
                    return "";
                return dateTime.ToShortDateString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                if (text.Trim().Length == 0)
                    return DateTime.MinValue;
                return DateTime.Parse(text, CultureInfo.CurrentCulture);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
