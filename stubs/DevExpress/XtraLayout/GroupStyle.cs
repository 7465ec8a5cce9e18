// Stands in for DevExpress: how a layout group draws its caption.
namespace DevExpress.XtraLayout
{
    public enum GroupStyle
    {
        Inherited,
        Light,
        Card,
        Title,
        Flat
    }
}
