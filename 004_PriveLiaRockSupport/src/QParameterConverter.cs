using System;
using System.ComponentModel;
using System.Globalization;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Reads a Q value or Q parameter typed in the property grid with either a point or a comma as
    /// the decimal mark, and shows it with the user's own.
    /// </summary>
    public class QParameterConverter : DoubleConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
                return double.Parse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            return base.ConvertFrom(context, culture, value);
        }
    }
}
