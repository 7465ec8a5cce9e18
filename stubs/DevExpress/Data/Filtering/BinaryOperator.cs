// Stands in for DevExpress: a comparison of two operands.
using System;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Only the six comparisons exist here, while the BinaryOperatorType of DevExpress also has
    /// arithmetic and bitwise types such as Plus and BitwiseAnd.
    /// </summary>
    public class BinaryOperator : CriteriaOperator
    {
        private static readonly string[] s_signs = { "=", "<>", ">", "<", "<=", ">=" };

        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type)
        {
            LeftOperand = left;
            RightOperand = right;
            OperatorType = type;
        }

        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
            : this(new OperandProperty(propertyName), new OperandValue(value), type)
        {
        }

        public CriteriaOperator LeftOperand { get; private set; }

        public CriteriaOperator RightOperand { get; private set; }

        public BinaryOperatorType OperatorType { get; private set; }

        public override bool Fit(Func<string, object> field)
        {
            int c = Compare(LeftOperand.Evaluate(field), RightOperand.Evaluate(field));
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal: return c == 0;
                case BinaryOperatorType.NotEqual: return c != 0;
                case BinaryOperatorType.Greater: return c > 0;
                case BinaryOperatorType.Less: return c < 0;
                case BinaryOperatorType.LessOrEqual: return c <= 0;
                default: return c >= 0;
            }
        }

        public override string ToString()
        {
            return LeftOperand + " " + s_signs[(int)OperatorType] + " " + RightOperand;
        }
    }
}
