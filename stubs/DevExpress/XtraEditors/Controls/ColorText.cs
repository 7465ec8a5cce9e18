// Stands in for DevExpress: how a colour editor writes its colour.
namespace DevExpress.XtraEditors.Controls
{
    public enum ColorText
    {
        Native,
        Integer
    }
}
