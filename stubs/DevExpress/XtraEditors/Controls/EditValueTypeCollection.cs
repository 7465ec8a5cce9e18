// Stands in for DevExpress: whether a checked combo's value is a list or a comma-separated text.
namespace DevExpress.XtraEditors.Controls
{
    public enum EditValueTypeCollection
    {
        CSV,
        List
    }
}
