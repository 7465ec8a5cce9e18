// Stands in for DevExpress: which side of its bar a link stands on.
namespace DevExpress.XtraBars
{
    public enum BarItemLinkAlignment
    {
        Default,
        Left,
        Right
    }
}
