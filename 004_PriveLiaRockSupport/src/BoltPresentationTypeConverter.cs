/*
 * An Int32Converter for the property grid: the two presentation styles are offered as a drop-down,
 * shown by their resource texts and read back from them.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Shows how a bolt group is drawn (structure.RockSupportBoltPresentationStyle, kept as an int)
    /// in the property grid as "Corner" or "Distributed", offered in a list.
    /// </summary>
    public class BoltPresentationTypeConverter : Int32Converter
    {
        /// <summary>
        /// Supported and exclusive together make the grid show a list the user must pick from
        /// instead of free text.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Corners comes first in the drop-down, then Distributed.
            return new StandardValuesCollection(new[] { (int)structure.RockSupportBoltPresentationStyle.Corners, (int)structure.RockSupportBoltPresentationStyle.Distributed });
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Every int other than Distributed, including codes outside the two styles, is shown
            // with the Corner text.
            if (destinationType == typeof(string) && value is int)
                return (int)value == (int)structure.RockSupportBoltPresentationStyle.Distributed ? Properties.Resource.strDistributed : Properties.Resource.strCorner;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // Text is trimmed and compared ignoring case, so extra spaces or a different case
            // still match the resource text.
            if (text != null && string.Equals(text.Trim(), Properties.Resource.strDistributed, StringComparison.OrdinalIgnoreCase))
                return (int)structure.RockSupportBoltPresentationStyle.Distributed;
            if (text != null && string.Equals(text.Trim(), Properties.Resource.strCorner, StringComparison.OrdinalIgnoreCase))
                return (int)structure.RockSupportBoltPresentationStyle.Corners;
            // Any other text goes to Int32Converter, which reads it as a number or throws.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
