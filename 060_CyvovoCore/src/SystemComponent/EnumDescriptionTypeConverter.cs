using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Cyvovo.Core.SystemComponent
{
    /// <summary>
    /// Shows the values of an enum by their descriptions (a <see cref="DescriptionAttribute"/> or
    /// <see cref="LocalizedDescriptionAttribute"/> on each value) and reads them back from those
    /// texts; a value without a description is shown by its name.
    /// </summary>
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        /// <param name="type">The enum the converter is registered for.</param>
        public EnumDescriptionTypeConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && EnumType.IsInstanceOfType(value))
            {
                string description = GetDescription(EnumType.GetField(Enum.GetName(EnumType, value) ?? string.Empty));
                if (description != null)
                {
                    return description;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
            {
                foreach (FieldInfo field in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (text == GetDescription(field))
                    {
                        return field.GetValue(null);
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        private static string GetDescription(FieldInfo field)
        {
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute?.Description;
        }
    }
}
