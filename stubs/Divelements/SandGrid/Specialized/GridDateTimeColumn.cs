// Stands in for Divelements SandGrid: a column of dates and times.
using System;

namespace Divelements.SandGrid.Specialized
{
    /// <summary>A column that shows date and time values in a format, and sorts them by time.</summary>
    public class GridDateTimeColumn : GridColumn
    {
        public GridDateTimeColumn()
        {
        }

        public GridDateTimeColumn(string headerText, int width)
            : base(headerText, width)
        {
        }

        /// <summary>A composite format string such as "{0:d}"; empty for the general format.</summary>
        public string DataFormatString { get; set; } = string.Empty;

        /// <summary>Groups dates under the friendly names of <see cref="SandGridLanguage.FriendlyDates"/>.</summary>
        protected internal override string GetGroupText(object value)
        {
            if (!(value is DateTime time))
                return base.GetGroupText(value);
            var names = SandGridLanguage.FriendlyDates;
            var days = (time.Date - DateTime.Today).Days;
            int index;
            if (days == 1) index = 6;
            else if (days > 1) index = 0;
            else if (days == 0) index = 1;
            else if (days == -1) index = 2;
            else if (days >= -7) index = 3;
            else if (days >= -14) index = 4;
            else index = 5;
            return names != null && index < names.Length ? names[index] : base.GetGroupText(value);
        }

        protected internal override string FormatValue(object value, string nullRepresentation)
        {
            if (value is DateTime time && !string.IsNullOrEmpty(DataFormatString))
                return string.Format(DataFormatString, time);
            return base.FormatValue(value, nullRepresentation);
        }
    }
}
