// Stands in for DevExpress: a constant of a condition.
using System;
using System.Globalization;

namespace DevExpress.Data.Filtering
{
    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }

        public override bool Fit(Func<string, object> field)
        {
            return Equals(Value, true);
        }

        internal override object Evaluate(Func<string, object> field)
        {
            return Value;
        }

        public override string ToString()
        {
            return Value is string s ? "'" + s.Replace("'", "''") + "'" : Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }
}
