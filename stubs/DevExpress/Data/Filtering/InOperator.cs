// Stands in for DevExpress: a condition that an operand is one of a list of values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public class InOperator : CriteriaOperator
    {
        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
        {
            LeftOperand = leftOperand;
            Operands = new List<CriteriaOperator>(operands);
        }

        public CriteriaOperator LeftOperand { get; private set; }

        /// <summary>
        /// DevExpress types this as CriteriaOperatorCollection; here a List copied from the given
        /// operands.
        /// </summary>
        public List<CriteriaOperator> Operands { get; private set; }

        public override bool Fit(Func<string, object> field)
        {
            var value = LeftOperand.Evaluate(field);
            return Operands.Any(o => Compare(value, o.Evaluate(field)) == 0);
        }

        public override string ToString()
        {
            return LeftOperand + " In (" + string.Join(", ", Operands) + ")";
        }
    }
}
