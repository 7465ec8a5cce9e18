/*
 * Turns DateTime values into text as the short date and short time joined by a space.
 * DateTime.MinValue becomes an empty string, and any other type goes to DefaultDateConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace PriveLia.RockSupport
{
    public class DefaultDateAndTimeConverter : DefaultDateConverter
    {
        public override object ConvertTo(
          ITypeDescriptorContext context,
          CultureInfo culture,
          object value,
          Type destinationType)
        {
            if (value.GetType() == typeof(DateTime))
            {
                // DateTime.MinValue shows as blank rather than as a formatted date.
                if ((DateTime)value == DateTime.MinValue)
                    return (object)"";
                DateTime dateTime = (DateTime)value;
                // Formatting uses the thread's current culture, not the culture argument.
                return (object)(dateTime.ToShortDateString() + " " + dateTime.ToShortTimeString());
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
