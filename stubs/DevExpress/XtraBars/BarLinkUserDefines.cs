// Stands in for DevExpress: the link settings a LinkPersistInfo sets.
namespace DevExpress.XtraBars
{
    public enum BarLinkUserDefines
    {
        None,
        PaintStyle,
        Caption
    }
}
