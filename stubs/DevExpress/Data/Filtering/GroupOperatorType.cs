// Stands in for DevExpress: how the conditions of a group join.
namespace DevExpress.Data.Filtering
{
    public enum GroupOperatorType
    {
        And,
        Or
    }
}
