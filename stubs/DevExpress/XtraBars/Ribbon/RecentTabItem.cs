// Stands in for DevExpress: a tab of a recent-items control: clicking it shows its panel in the content area.
namespace DevExpress.XtraBars.Ribbon
{
    public class RecentTabItem : RecentItemBase
    {
        public RecentStackPanel TabPanel { get; set; }

        public bool Selected { get; internal set; }

        internal bool ItemClickHooked { get; set; }
    }
}
