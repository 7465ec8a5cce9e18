// Stands in for DevExpress: conditions joined by And or Or.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands = new List<CriteriaOperator>(operands);
        }

        public GroupOperator(params CriteriaOperator[] operands) : this(GroupOperatorType.And, operands)
        {
        }

        public GroupOperatorType OperatorType { get; private set; }

        /// <summary>
        /// DevExpress types this as CriteriaOperatorCollection; here it is a plain List copied from
        /// the given operands.
        /// </summary>
        public List<CriteriaOperator> Operands { get; private set; }

        public override bool Fit(Func<string, object> field)
        {
            return OperatorType == GroupOperatorType.And ? Operands.All(o => o.Fit(field)) : Operands.Any(o => o.Fit(field));
        }

        public override string ToString()
        {
            return string.Join(" " + OperatorType + " ", Operands.Select(o => o is GroupOperator ? "(" + o + ")" : o.ToString()));
        }
    }
}
