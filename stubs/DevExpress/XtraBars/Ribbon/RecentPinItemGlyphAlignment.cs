// Stands in for DevExpress: which side of a recent document its picture stands on.
namespace DevExpress.XtraBars.Ribbon
{
    public enum RecentPinItemGlyphAlignment
    {
        Default,
        Near,
        Far
    }
}
