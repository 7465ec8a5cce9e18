// Stands in for DevExpress: a filter condition on the fields of a row, parsed from text such as
// "[Level] In ('Info', 'Warn')" or "[A] >= 2 And [B] = 'x'".
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        /// <summary>Whether a row whose fields the function gives passes the condition.</summary>
        public abstract bool Fit(Func<string, object> field);

        /// <summary>The value of the operand for a row (used by the comparisons).</summary>
        internal virtual object Evaluate(Func<string, object> field)
        {
            return Fit(field);
        }

        public static CriteriaOperator Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return new CriteriaParser(text).ParseAll();
        }

        public static string ToString(CriteriaOperator criteria)
        {
            return criteria?.ToString() ?? string.Empty;
        }

        /// <summary>Compares two field values: numbers as numbers, else text without regard to case.</summary>
        internal static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (IsNumber(a) && IsNumber(b))
                return Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(b, CultureInfo.InvariantCulture));
            if (a is string || b is string) return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
            if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
            return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsNumber(object o)
        {
            return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong || o is float || o is double || o is decimal;
        }
    }
}
