// Stands in for Divelements SandGrid: a column of whole numbers.
using System;
using System.Globalization;

namespace Divelements.SandGrid.Specialized
{
    /// <summary>A column of whole numbers, sorted by value.</summary>
    public class GridIntegerColumn : GridColumn
    {
        public GridIntegerColumn()
        {
            AutoSortType = ColumnAutoSortType.Integer;
        }

        public GridIntegerColumn(string headerText, int width)
            : base(headerText, width)
        {
            AutoSortType = ColumnAutoSortType.Integer;
        }

        protected internal override int CompareValues(object x, object y)
        {
            long a, b;
            if (TryNumber(x, out a) && TryNumber(y, out b))
                return a.CompareTo(b);
            return base.CompareValues(x, y);
        }

        private static bool TryNumber(object value, out long number)
        {
            number = 0;
            if (value == null)
                return false;
            if (value is IConvertible && !(value is string))
            {
                number = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                return true;
            }
            return long.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.CurrentCulture, out number);
        }
    }
}
