// Stands in for DevExpress: a field of the row, written [Name].
using System;

namespace DevExpress.Data.Filtering
{
    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }

        public override bool Fit(Func<string, object> field)
        {
            return Equals(field(PropertyName), true);
        }

        internal override object Evaluate(Func<string, object> field)
        {
            return field(PropertyName);
        }

        public override string ToString()
        {
            return "[" + PropertyName + "]";
        }
    }
}
