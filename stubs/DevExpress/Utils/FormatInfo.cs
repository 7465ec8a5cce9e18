// Stands in for DevExpress: how a value is written as text.
using System;

namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }

        public string FormatString { get; set; }

        /// <summary>The value written with the format string, or as it is where none applies.</summary>
        public string GetDisplayText(object value)
        {
            if (value == null) return string.Empty;
            if (!string.IsNullOrEmpty(FormatString) && value is IFormattable f)
                return FormatString.Contains("{") ? string.Format(FormatString, value) : f.ToString(FormatString, null);
            return value.ToString();
        }
    }
}
