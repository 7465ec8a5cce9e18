// Stands in for DevExpress: how many items of a gallery may be checked.
namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public enum ItemCheckMode
    {
        None,
        SingleCheck,
        SingleRadio,
        Multiple
    }
}
