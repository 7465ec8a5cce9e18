using System;
using System.ComponentModel;
using System.Reflection;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Texts of the values of an enum.
    /// </summary>
    /// <typeparam name="T">The enum</typeparam>
    public static class EnumTypeHelper<T> where T : struct
    {
        /// <summary>
        /// The description a value carries (its <see cref="DescriptionAttribute"/>), else its name.
        /// </summary>
        public static string GetDescription(T value)
        {
            string name = value.ToString();
            FieldInfo field = typeof(T).GetField(name);
            DescriptionAttribute description = null == field ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return null == description ? name : description.Description;
        }
    }
}
