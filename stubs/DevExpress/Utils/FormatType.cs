// Stands in for DevExpress: the kind of value a display format applies to.
namespace DevExpress.Utils
{
    public enum FormatType
    {
        None,
        Numeric,
        DateTime,
        Custom
    }
}
