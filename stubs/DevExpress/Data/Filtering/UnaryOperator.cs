// Stands in for DevExpress: a negated condition.
using System;

namespace DevExpress.Data.Filtering
{
    public class UnaryOperator : CriteriaOperator
    {
        /// <summary>
        /// DevExpress also takes a UnaryOperatorType; this builds only Not.
        /// </summary>
        public UnaryOperator(CriteriaOperator operand)
        {
            Operand = operand;
        }

        public CriteriaOperator Operand { get; private set; }

        public override bool Fit(Func<string, object> field)
        {
            return !Operand.Fit(field);
        }

        public override string ToString()
        {
            return "Not (" + Operand + ")";
        }
    }
}
