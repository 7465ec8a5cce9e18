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

        protected internal override string FormatValue(object value, string nullRepresentation)
        {
            if (value is DateTime time && !string.IsNullOrEmpty(DataFormatString))
                return string.Format(DataFormatString, time);
            return base.FormatValue(value, nullRepresentation);
        }
    }
}
