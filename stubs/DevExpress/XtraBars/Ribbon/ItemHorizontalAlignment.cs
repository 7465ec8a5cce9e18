// Stands in for DevExpress: how a backstage item's caption is aligned.
namespace DevExpress.XtraBars.Ribbon
{
    public enum ItemHorizontalAlignment
    {
        Default,
        Left,
        Center,
        Right,
        Stretch
    }
}
