// Stands in for DevExpress: how a check editor shows an empty value.
namespace DevExpress.XtraEditors.Controls
{
    public enum StyleIndeterminate
    {
        Inactive,
        Unchecked,
        Checked,
        Grayed
    }
}
