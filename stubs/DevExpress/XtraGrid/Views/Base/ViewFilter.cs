// Stands in for DevExpress: the filter a view applies: its text and parsed condition.
using DevExpress.Data.Filtering;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ViewFilter
    {
        internal ViewFilter(string expression)
        {
            Expression = expression ?? string.Empty;
            Criteria = CriteriaOperator.Parse(Expression);
        }

        public string Expression { get; private set; }

        public CriteriaOperator Criteria { get; private set; }
    }
}
